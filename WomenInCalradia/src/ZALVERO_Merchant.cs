/*
 * Runs a merchant hero, found by the template id "ZALVERO_Merchant", who trades through her own
 * dialog tree. After each session launch, Merchant_Initialize runs before the dialog lines are
 * registered, so the one-time setup and the reset of target are done before any line can fire. The
 * weekly tick may move her to a random town, and settlement entry moves her into the tavern when
 * the player arrives where she is. Purchases change persisted state: the Inventory counters, which
 * ZALVERO_Library reads through this behavior, and buycount, which sets the potion price tier. The
 * spawn menu passes the chosen index from an option's consequence, through target, to
 * Resur_Operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using Helpers;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.ModuleManager;
using TaleWorlds.ObjectSystem;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.Roster;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.CharacterDevelopment;
using TaleWorlds.LinQuick;

namespace Women_In_Calradia
{
    /// <summary>
    /// Campaign behavior whose persisted fields are init, buycount, cooltime1 and Inventory. All
    /// other fields are rebuilt each time the behavior object is created.
    /// </summary>
    public class ZALVERO_Merchant : CampaignBehaviorBase
    {
        /// <summary>
        /// Read from the mod settings once, when this behavior object is constructed. A settings
        /// change is not seen by OnWeeklyTick until a new instance exists.
        /// </summary>
        private Boolean noagingoption = Women_In_Calradia.Settings.Instance.No_Aging_Mode;


        /// <summary>
        /// Persisted flag that lets the one-time block in Merchant_Initialize run only on the first
        /// launch of a campaign.
        /// </summary>
        private bool init = false;
        /// <summary>
        /// Persisted count of anti-aging potions bought, of any quality. It picks the price band in
        /// the Anti_Aging methods and gates the Whydouble line. It grows only while it is 100 or
        /// less, so it never exceeds 101.
        /// </summary>
        private int buycount = 0;

        /// <summary>
        /// One generator shared by the weekly relocation roll, the rumor selection in Hint and the
        /// three rolls passed to ZALVERO_Anti_result.
        /// </summary>
        Random random = new Random();
        /// <summary>
        /// Slots 0 to 2 count owned anti-aging potions by quality (suspicious, normal, proven), and
        /// slot 3 counts hot butter. It is public because the potion conditions and results in
        /// ZALVERO_Library receive this behavior and read the counts from it. It is saved under the
        /// key "ChangGGo".
        /// </summary>
        public int[] Inventory = new int[4] { 0,0,0,0 };
        /// <summary>
        /// Counts paid rumors since the last cooldown started. It is not saved, so it begins at 0
        /// in every session.
        /// </summary>
        private int hintcount = 0;
        /// <summary>
        /// Index of the hero chosen in the spawn menu. Option consequences set it to 0 to 14 or 50
        /// to 52. Merchant_Initialize and Resur_Operation set it to 100, which no spawn option
        /// uses.
        /// </summary>
        private int target = 0;

        /// <summary>
        /// Campaign time at which the fifth paid rumor was bought. HintCondition blocks further
        /// rumors until at least one day has passed since it.
        /// </summary>
        private CampaignTime cooltime1;


        /// <summary>
        /// The listeners are non-serialized, so they are added again each time the behavior is
        /// registered and nothing about them goes into the save.
        /// </summary>
        public override void RegisterEvents()
        {
            // 캠페인 이벤트 등록
            CampaignEvents.OnAfterSessionLaunchedEvent.AddNonSerializedListener(this, new Action<CampaignGameStarter>(OnAfterSessionLaunched));
            // 마을 방문시 적용되는 이벤트
            CampaignEvents.AfterSettlementEntered.AddNonSerializedListener(this, new Action<MobileParty, Settlement, Hero>(this.AfterSettlementEntered));
            // 주간 마다 이벤트
            CampaignEvents.WeeklyTickEvent.AddNonSerializedListener(this, new Action(this.OnWeeklyTick));
        }


        /// <summary>
        /// Fields not listed here (hintcount, target, random, the no-aging flag) are not written to
        /// the save and start from their initializers after a load.
        /// </summary>
        public override void SyncData(IDataStore dataStore)
        {
            dataStore.SyncData("init", ref this.init);
            dataStore.SyncData("buycount", ref this.buycount);
            dataStore.SyncData("cooltime1", ref this.cooltime1);
            // The save key differs from the field name. Changing it would stop existing saves from
            // restoring the inventory counts.
            dataStore.SyncData("ChangGGo", ref this.Inventory);
        }

        /// <summary>
        /// Initialization must come before the dialog registration. The dialogs close over this
        /// instance and read target and Inventory, so those must be set first.
        /// </summary>
        void OnAfterSessionLaunched(CampaignGameStarter starter)
        {
            Merchant_Initialize();
            Merchant_Dialog_0(starter);
            Merchant_Dialog_1(starter);
            Merchant_Dialog_2(starter);
            Merchant_Dialog_3(starter);
            Merchant_Dialog_4(starter);
            Merchant_Dialog_5(starter);

        }

        /// <summary>
        /// When the player's own party enters a town, the merchant is moved into the tavern if she
        /// is present in that town. Castles and villages are skipped by the IsTown check.
        /// </summary>
        private void AfterSettlementEntered(MobileParty mobileParty, Settlement settlement, Hero hero)
        {
            // The hero parameter must be the main hero as well as the party being the main party,
            // so entries by other parties or by heroes alone do nothing.
            if (mobileParty == MobileParty.MainParty && hero == Hero.MainHero && settlement.IsTown)
            {
                Hero merchant = Findmerchant();
                if (merchant != null)
                {
                    // A non-null location character means the merchant is present in this
                    // settlement's location complex. In any other town the lookup returns null and
                    // nothing moves.
                    if (settlement.LocationComplex.GetLocationCharacterOfHero(merchant) != null)
                    {
                        try
                        {
                            // Moves her from whatever location she currently occupies to the
                            // location with id "tavern". Any exception from the move is swallowed
                            // and she stays where she was.
                            settlement.LocationComplex.ChangeLocation(settlement.LocationComplex.GetLocationCharacterOfHero(merchant), settlement.LocationComplex.GetLocationOfCharacter(merchant), settlement.LocationComplex.GetLocationWithId("tavern"));
                        }
                        catch
                        {

                        }
                    }
                }

            }
        }


        /// <summary>
        /// Each week, while the merchant exists, is active and is alive, this keeps her age fixed
        /// in no-aging mode, then with a one-in-five chance moves her to a random town. Every
        /// exception is caught, so a failure here never interrupts the weekly tick.
        /// </summary>
        private void OnWeeklyTick()//주간 이벤트
        {

            try
            {
                Hero merchant = Findmerchant();
                if (merchant != null && merchant.IsActive && merchant.IsAlive)
                {
                    // Both ages are cast to int, so only a whole-year drift triggers a reset. For
                    // example, template age 25 and current age 25.7 compare as 25 and 25, and
                    // nothing changes.
                    if (noagingoption == true && merchant.Template != null && (int)merchant.Template.Age != (int)merchant.Age)
                    {
                        // A negative year offset from now gives a birthday that many years in the
                        // past. Template age 25 yields a birthday 25 years ago, which puts her age
                        // back at 25.
                        CampaignTime age = CampaignTime.YearsFromNow(-(merchant.Template.Age));
                        merchant.SetBirthDay(age);
                    }

                    // Next(5) returns 0 to 4, so matching 0 gives a 20% chance each week.
                    if (random.Next(5) == 0)//1/5 chnace
                    {
                        try
                        {
                            List<Settlement> all = new List<Settlement> { };
                            // Collects every town that is not under siege. The merchant's current
                            // town can be among them, so a move can leave her where she is.
                            foreach (Settlement s in Settlement.All)
                            {
                                if (s != null && s.IsTown && s.IsUnderSiege == false)
                                {
                                    all.Add(s);
                                }
                            }
                            // The list is never null. It is empty only when every town is
                            // besieged, and then the move is skipped for this week.
                            if (all != null && all.IsEmpty() == false)
                            {
                                Settlement dest = all.GetRandomElement<Settlement>();

                                // Places only the hero in the destination settlement, without a
                                // party. This is the presence that AfterSettlementEntered later
                                // looks for.
                                EnterSettlementAction.ApplyForCharacterOnly(merchant, dest);

                            }
                        }
                        catch
                        {

                        }

                    }

                }
            }
            catch
            {

            }




        }



        /// <summary>
        /// Runs on every session launch. The block guarded by init runs only once per campaign
        /// because init is saved, while the reset of target runs every time.
        /// </summary>
        private void Merchant_Initialize()
        {
            if (init == false)
            {
                // Calls the shared generator with index 99 and both flags false. Resur_Operation
                // calls the same generator for the spawn menu, with its last flag true.
                ZALVERO_Library.ZALVERO_Gen(99, false, false);

                init = true;
                // Clears all four inventory counters alongside the one-time generation. A campaign
                // starts with no potions and no butter.
                Inventory[0] = 0;
                Inventory[1] = 0;
                Inventory[2] = 0;
                Inventory[3] = 0;
            }
            // Sets target to 100, an index that no spawn option uses, before any dialog can run.
            target = 100;
        }

        /// <summary>
        /// Builds the entry and main menu of the merchant conversation, the potion-use submenu, and
        /// a second potion branch attached to ordinary lord conversations. Each menu branch jumps
        /// to a token defined in Merchant_Dialog_1 to Merchant_Dialog_5.
        /// </summary>
        private void Merchant_Dialog_0(CampaignGameStarter starter)
        {
            // Start lines for the merchant use priority 130, above the 100 used by the rest of
            // this tree. Ishemerchant also holds on a first meeting, so both start lines have a
            // true condition then.
            starter.AddDialogLine("wichant000", "start", "wichant000", "{=mfywicmct00}Nice to meet you, traveler. If I'm not mistaken, you'll be seeing me quite often.", new ConversationSentence.OnConditionDelegate(this.Isfirstmet), null, 130, null);
            starter.AddPlayerLine("wichant001", "wichant000", "wichant002", "{=mfywicmct01}Who are you? What do you do?", null, null, 100, null, null);
            starter.AddDialogLine("wichant002", "wichant002", "wichantenter", "{=mfywicmct02}I deal with special items—things that are hard to find.", null, null, 100, null);

            // For any conversation with the merchant this leads straight to the "wichantenter"
            // hub, which asks what the player wants.
            starter.AddDialogLine("wichant003", "start", "wichantenter", "{=mfywicmct04}Are you here to trade with me again today? Always welcome.", new ConversationSentence.OnConditionDelegate(this.Ishemerchant), null, 130, null);
            starter.AddDialogLine("wichantM", "wichantenter", "wichantM", "{=mfywicmct03}Tell me what you want.", null, null, 100, null);
            starter.AddPlayerLine("wichant004", "wichantM", "wichant100", "{=mfywicmct05}Ask about rumors", null, null, 100);
            starter.AddPlayerLine("wichant005", "wichantM", "wichant200", "{=mfywicmct06}Anti-Aging Potion", null, null, 100);
            // Shown only when the item "wic_helmet_0" can be found in the object manager.
            starter.AddPlayerLine("wichant006", "wichantM", "wichant300", "{=mfywicmct07}Invisible Equipment", new ConversationSentence.OnConditionDelegate(this.AnyInvisibleEquipment), null, 100);
            starter.AddPlayerLine("wichant007", "wichantM", "wichant400", "{=mfywicmct08}Jealousy reduction cheese", null, null, 100);
            starter.AddPlayerLine("wichant016", "wichantM", "wichant500", "{=mfywicmct41}Hero Spawn", null, null, 100);


            // Mode 3 of ZALVERO_HasAntiAging gates the whole potion submenu on having any potion
            // usable on the given hero. Modes 0 to 2 then gate each quality.
            starter.AddPlayerLine("wichant010", "wichantM", "wichant011", "{=mfywicmct09}(Try the anti-aging potion you have.)", new ConversationSentence.OnConditionDelegate(() => ZALVERO_Library.ZALVERO_HasAntiAging(3, this, Hero.MainHero)), null, 100, null);
            // The NPC line returns to its own token, so the player options registered under
            // "wichant011" are offered as a choice list.
            starter.AddDialogLine("wichant011", "wichant011", "wichant011", "{=mfywicmct10}Select the potion to use", null, null, 100, null);
            // The consequence passes three rolls to the library: Next(10) gives 0 to 9, Next(1, 3)
            // gives 1 or 2, and Next(1, 4) gives 1 to 3. The clickable condition from the library
            // decides whether the option can be picked.
            starter.AddPlayerLine("wichant012", "wichant011", "wichantenter", "{=mfywicsm79}Suspicious Anti-Aging Potion", new ConversationSentence.OnConditionDelegate(() => ZALVERO_Library.ZALVERO_HasAntiAging(0, this, null)), new ConversationSentence.OnConsequenceDelegate(() => ZALVERO_Library.ZALVERO_Anti_result(0, Hero.MainHero, this.random.Next(10), this.random.Next(1, 3), this.random.Next(1, 4), this)), 100, new ConversationSentence.OnClickableConditionDelegate(ZALVERO_Library.ZALVERO_Anti0_Remain), null);
            starter.AddPlayerLine("wichant013", "wichant011", "wichantenter", "{=mfywicsm80}Anti-Aging Potion", new ConversationSentence.OnConditionDelegate(() => ZALVERO_Library.ZALVERO_HasAntiAging(1, this, null)), new ConversationSentence.OnConsequenceDelegate(() => ZALVERO_Library.ZALVERO_Anti_result(1, Hero.MainHero, this.random.Next(10), this.random.Next(1, 3), this.random.Next(1, 4), this)), 100, new ConversationSentence.OnClickableConditionDelegate(ZALVERO_Library.ZALVERO_Anti1_Remain), null);
            starter.AddPlayerLine("wichant014", "wichant011", "wichantenter", "{=mfywicsm81}Proven Anti-Aging Potion", new ConversationSentence.OnConditionDelegate(() => ZALVERO_Library.ZALVERO_HasAntiAging(2, this, null)), new ConversationSentence.OnConsequenceDelegate(() => ZALVERO_Library.ZALVERO_Anti_result(2, Hero.MainHero, this.random.Next(10), this.random.Next(1, 3), this.random.Next(1, 4), this)), 100, new ConversationSentence.OnClickableConditionDelegate(ZALVERO_Library.ZALVERO_Anti2_Remain), null);
            starter.AddPlayerLine("wichant015", "wichant011", "wichantenter", "{=mfywicmct11}Go Back", null, null, 100, null);

            //제2 라인

            starter.AddPlayerLine("wichant030", "hero_main_options", "wichant031", "{=mfywicmct33}I want to give you an anti-aging potion.", new ConversationSentence.OnConditionDelegate(() => ZALVERO_Library.ZALVERO_HasAntiAging(3, this, Hero.OneToOneConversationHero) && Can_Talk_AntiAging(Hero.OneToOneConversationHero)), null, 100, null);
            starter.AddDialogLine("wichant031", "wichant031", "wichant031", "{=mfywicmct34}What are you thinking of?", null, null, 100, null);
            // Same potion options as the self-use menu, but applied to
            // Hero.OneToOneConversationHero instead of the main hero.
            starter.AddPlayerLine("wichant032", "wichant031", "lord_pretalk", "{=mfywicsm79}Suspicious Anti-Aging Potion", new ConversationSentence.OnConditionDelegate(() => ZALVERO_Library.ZALVERO_HasAntiAging(0, this, null)), new ConversationSentence.OnConsequenceDelegate(() => ZALVERO_Library.ZALVERO_Anti_result(0, Hero.OneToOneConversationHero, this.random.Next(10), this.random.Next(1, 3), this.random.Next(1, 4), this)), 100, new ConversationSentence.OnClickableConditionDelegate(ZALVERO_Library.ZALVERO_Anti0_Remain), null);
            starter.AddPlayerLine("wichant033", "wichant031", "lord_pretalk", "{=mfywicsm80}Anti-Aging Potion", new ConversationSentence.OnConditionDelegate(() => ZALVERO_Library.ZALVERO_HasAntiAging(1, this, null)), new ConversationSentence.OnConsequenceDelegate(() => ZALVERO_Library.ZALVERO_Anti_result(1, Hero.OneToOneConversationHero, this.random.Next(10), this.random.Next(1, 3), this.random.Next(1, 4), this)), 100, new ConversationSentence.OnClickableConditionDelegate(ZALVERO_Library.ZALVERO_Anti1_Remain), null);
            starter.AddPlayerLine("wichant034", "wichant031", "lord_pretalk", "{=mfywicsm81}Proven Anti-Aging Potion", new ConversationSentence.OnConditionDelegate(() => ZALVERO_Library.ZALVERO_HasAntiAging(2, this, null)), new ConversationSentence.OnConsequenceDelegate(() => ZALVERO_Library.ZALVERO_Anti_result(2, Hero.OneToOneConversationHero, this.random.Next(10), this.random.Next(1, 3), this.random.Next(1, 4), this)), 100, new ConversationSentence.OnClickableConditionDelegate(ZALVERO_Library.ZALVERO_Anti2_Remain), null);
            starter.AddPlayerLine("wichant035", "wichant031", "lord_pretalk", "{=mfywicmct11}Go Back", null, null, 100, null);

            // The only exit from the main menu. It leads to a farewell line that closes the
            // window.
            starter.AddPlayerLine("wichantend", "wichantM", "wichantbye", "{=mfywicmct12}That's all for today.", null, null, 100, null);
            starter.AddDialogLine("wichantbye", "wichantbye", "close_window", "{=mfywicmct13}Alright, see you next time.", null, null, 100, null);
        }

        /// <summary>
        /// Builds the paid rumor branch. The buy option is clickable only when HintCondition allows
        /// it, and its consequence charges the player. The next line then displays whatever Hint
        /// wrote into the "Comment" text variable.
        /// </summary>
        private void Merchant_Dialog_1(CampaignGameStarter starter)
        {
            starter.AddDialogLine("wichant100", "wichant100", "wichant100", "{=mfywicmct14}Welcome to service according to rumors, or according to someone.", null, null, 100, null);
            starter.AddPlayerLine("wichant101", "wichant100", "wichant102", "{=mfywicmct15}Please explain exactly what this is.", null, null, 100, null);
            starter.AddDialogLine("wichant102", "wichant102", "wichant103", "{=mfywicmct16}Hmm, if you show a little goodwill, I'll share the information I have.", null, null, 100, null);
            starter.AddDialogLine("wichant103", "wichant103", "wichant100", "{=mfywicmct17}I can't help it even if I say what I said or what you already know. I can't give you a refund even if you don't like it.", null, null, 100, null);
            // The price and limit shown here come from HintCondition. The charge is done in
            // OkGoAhead and is not read from this text.
            starter.AddPlayerLine("wichant110", "wichant100", "wichant120", "{=mfywicmct18}Tell me what you heard. (1,000 gold)", null, new ConversationSentence.OnConsequenceDelegate(this.OkGoAhead), 100, new ConversationSentence.OnClickableConditionDelegate(this.HintCondition), null);
            // Hint is used as a condition only for its side effect of filling "{Comment}". It
            // always returns true, so this line always appears after a purchase.
            starter.AddDialogLine("wichant120", "wichant120", "wichant120", "{Comment}", new ConversationSentence.OnConditionDelegate(this.Hint), null, 100, null);
            starter.AddPlayerLine("wichant121", "wichant120", "wichant100", "{=mfywicmct19}That information will be useful.", null, null, 100, null);
            starter.AddPlayerLine("wichant122", "wichant120", "wichant100", "{=mfywicmct20}It's such a waste of my money...", null, null, 100, null);
            starter.AddPlayerLine("wichant1b", "wichant100", "wichantenter", "{=mfywicmct11}Go Back", null, null, 100, null);
        }

        /// <summary>
        /// Builds the potion shop. Each quality has a pricing method that sets the tooltip and the
        /// clickable state, and a purchase method that recomputes the same price and charges it.
        /// </summary>
        private void Merchant_Dialog_2(CampaignGameStarter starter)
        {
            starter.AddDialogLine("wichant200", "wichant200", "wichant200", "{=mfywicmct21}Take a look.", null, null, 100, null);
            starter.AddPlayerLine("wichant201", "wichant200", "wichant202", "{=mfywicmct15}Please explain exactly what this is.", null, null, 100, null);
            starter.AddDialogLine("wichant202", "wichant202", "wichant203", "{=mfywicmct22}You can get younger as soon as you take this potion. But be careful because it won't make you younger if you're under 19.", null, null, 100, null);
            starter.AddDialogLine("wichant203", "wichant203", "wichant200", "{=mfywicmct23}If you're unlucky, side effects may occur. The better the quality, the fewer side effects and the better the effect.", null, null, 100, null);
            // The clickable condition greys the option out when the player's gold is below the
            // current price.
            starter.AddPlayerLine("wichant210", "wichant200", "wichant220", "{=mfywicsm79}Suspicious Anti-Aging Potion", null, new ConversationSentence.OnConsequenceDelegate(this.Anti_Aging_0), 100, new ConversationSentence.OnClickableConditionDelegate(this.Anti_Aging_price_0), null);
            starter.AddPlayerLine("wichant211", "wichant200", "wichant220", "{=mfywicsm80}Anti-Aging Potion", null, new ConversationSentence.OnConsequenceDelegate(this.Anti_Aging_1), 100, new ConversationSentence.OnClickableConditionDelegate(this.Anti_Aging_price_1), null);
            starter.AddPlayerLine("wichant212", "wichant200", "wichant220", "{=mfywicsm81}Proven Anti-Aging Potion", null, new ConversationSentence.OnConsequenceDelegate(this.Anti_Aging_2), 100, new ConversationSentence.OnClickableConditionDelegate(this.Anti_Aging_price_2), null);
            starter.AddDialogLine("wichant220", "wichant220", "wichant200", "{=mfywicmct24}Thank you for the big deal...", null, null, 100, null);
            // Shown once buycount reaches 20, the first count at which the potion prices include a
            // markup.
            starter.AddPlayerLine("wichant230", "wichant200", "wichant231", "{=mfywicmct25}Wait, I think the price of the potion is different?", new ConversationSentence.OnConditionDelegate(this.Whydouble), null, 100, null);
            starter.AddDialogLine("wichant231", "wichant231", "wichant232", "{=mfywicmct26}It's such a rare ingredient that the price has gone up... That's what happened.", null, null, 100, null);
            starter.AddDialogLine("wichant232", "wichant232", "wichant200", "{=mfywicmct27}Oh, of course, it won't return to the old price, so waiting is pointless. It will only go up further.", null, null, 100, null);
            starter.AddPlayerLine("wichant2b", "wichant200", "wichantenter", "{=mfywicmct11}Go Back", null, null, 100, null);
        }


        /// <summary>
        /// Builds the invisible equipment shop with four helmet and four shoulder qualities. Every
        /// purchase ends at "wichant310" and returns to the main hub, not to this shop.
        /// </summary>
        private void Merchant_Dialog_3(CampaignGameStarter starter)
        {
            starter.AddDialogLine("wichant300", "wichant300", "wichant300", "{=mfywicmct21}Take a look.", null, null, 100, null);
            starter.AddPlayerLine("wichant301", "wichant300", "wichant310", "{=mfywicsm69}Worn Invisible Helmet", null, new ConversationSentence.OnConsequenceDelegate(this.Invisible_Helmet_0), 100, new ConversationSentence.OnClickableConditionDelegate(this.Invisible_Helmet_price_0), null);
            starter.AddPlayerLine("wichant302", "wichant300", "wichant310", "{=mfywicsm70}Invisible Helmet", null, new ConversationSentence.OnConsequenceDelegate(this.Invisible_Helmet_1), 100, new ConversationSentence.OnClickableConditionDelegate(this.Invisible_Helmet_price_1), null);
            starter.AddPlayerLine("wichant303", "wichant300", "wichant310", "{=mfywicsm71}Fine Invisible Helmet", null, new ConversationSentence.OnConsequenceDelegate(this.Invisible_Helmet_2), 100, new ConversationSentence.OnClickableConditionDelegate(this.Invisible_Helmet_price_2), null);
            starter.AddPlayerLine("wichant304", "wichant300", "wichant310", "{=mfywicsm72}Legendary Invisible Helmet", null, new ConversationSentence.OnConsequenceDelegate(this.Invisible_Helmet_3), 100, new ConversationSentence.OnClickableConditionDelegate(this.Invisible_Helmet_price_3), null);
            starter.AddPlayerLine("wichant305", "wichant300", "wichant310", "{=mfywicsm73}Worn Invisible Shouler Guards", null, new ConversationSentence.OnConsequenceDelegate(this.Invisible_Shoulder_0), 100, new ConversationSentence.OnClickableConditionDelegate(this.Invisible_Shoulder_price_0), null);
            starter.AddPlayerLine("wichant306", "wichant300", "wichant310", "{=mfywicsm74}Invisible Shouler Guards", null, new ConversationSentence.OnConsequenceDelegate(this.Invisible_Shoulder_1), 100, new ConversationSentence.OnClickableConditionDelegate(this.Invisible_Shoulder_price_1), null);
            starter.AddPlayerLine("wichant307", "wichant300", "wichant310", "{=mfywicsm75}Fine Invisible Shouler Guards", null, new ConversationSentence.OnConsequenceDelegate(this.Invisible_Shoulder_2), 100, new ConversationSentence.OnClickableConditionDelegate(this.Invisible_Shoulder_price_2), null);
            starter.AddPlayerLine("wichant308", "wichant300", "wichant310", "{=mfywicsm76}Legendary Invisible Shouler Guards", null, new ConversationSentence.OnConsequenceDelegate(this.Invisible_Shoulder_3), 100, new ConversationSentence.OnClickableConditionDelegate(this.Invisible_Shoulder_price_3), null);
            starter.AddDialogLine("wichant310", "wichant310", "wichantenter", "{=mfywicmct24}Thank you for the big deal...", null, null, 100, null);
            // Leaving the equipment shop also returns to the main hub.
            starter.AddPlayerLine("wichant3b", "wichant300", "wichantenter", "{=mfywicmct28}It's ridiculously expensive!", null, null, 100, null);
        }

        /// <summary>
        /// Builds the hot butter branch. The buy option is hidden while Inventory[3] is non-zero,
        /// so it can be bought again only after the count returns to 0.
        /// </summary>
        private void Merchant_Dialog_4(CampaignGameStarter starter)
        {
            starter.AddDialogLine("wichant400", "wichant400", "wichant400", "{=mfywicmct29}Do you need this butter?", null, null, 100, null);
            starter.AddPlayerLine("wichant401", "wichant400", "wichant402", "{=mfywicmct15}Please explain exactly what this is.", null, null, 100, null);
            starter.AddDialogLine("wichant402", "wichant402", "wichant403", "{=mfywicmct30}Even if you meet multiple people at the same time, the chances of your lovers not noticing increase...", null, null, 100, null);
            starter.AddDialogLine("wichant403", "wichant403", "wichant400", "{=mfywicmct31}And even if your affair is discovered, they will be less angry with you.", null, null, 100, null);
            // The inline condition hides the option entirely, while Hot_Butter_price_0 only greys
            // it out when gold is short.
            starter.AddPlayerLine("wichant404", "wichant400", "wichant405", "{=mfywicmct32}I'm going to buy that butter right now.", new ConversationSentence.OnConditionDelegate(() => Inventory[3] == 0), new ConversationSentence.OnConsequenceDelegate(this.Hot_Butter_0), 100, new ConversationSentence.OnClickableConditionDelegate(this.Hot_Butter_price_0), null);
            starter.AddDialogLine("wichant405", "wichant405", "wichantenter", "{=mfywicmct24}Thank you for the big deal...", null, null, 100, null);
            starter.AddPlayerLine("wichant4b", "wichant400", "wichantenter", "{=mfywicmct28}It's ridiculously expensive!", null, null, 100, null);
        }

        // 주인공 투입 대화  

        private void Merchant_Dialog_5(CampaignGameStarter starter)
        {
            // Starts the spawn menu. Each character option is hidden while CanResur reports that
            // hero alive. Choosing one stores its index in target, which the confirmation lines at
            // "wichant600" and "wichant601" then read.
            starter.AddDialogLine("wichant500", "wichant500", "wichant500", "{=mfywicmct35}Which character do you want to spawn?", null, null, 100, null);
            starter.AddPlayerLine("wichant501", "wichant500", "wichant502", "{=mfywicmct15}Please explain exactly what this is.", null, null, 100, null);
            starter.AddDialogLine("wichant502", "wichant502", "wichant503", "{=mfywicmct36}If someone doesn't exist in this world for some reason, I can call them forth.", null, null, 100, null);
            starter.AddDialogLine("wichant503", "wichant503", "wichant500", "{=mfywicmct37}I can bring back someone who has died, but in that case, they will completely forget their memories and be reborn anew.", null, null, 100, null);
            // Indices 0 to 13 are always offered when CanResur allows them. The same indices, with
            // the same names in the same order, head the rumor tables in Hint.
            starter.AddPlayerLine("wichant510", "wichant500", "wichant600", "{=mfywicnpc00}Sonadel", new ConversationSentence.OnConditionDelegate(() => CanResur(0)), new ConversationSentence.OnConsequenceDelegate(() => target = 0), 100, null, null);
            starter.AddPlayerLine("wichant511", "wichant500", "wichant600", "{=mfywicnpc01}Anette", new ConversationSentence.OnConditionDelegate(() => CanResur(1)), new ConversationSentence.OnConsequenceDelegate(() => target = 1), 100, null, null);
            starter.AddPlayerLine("wichant512", "wichant500", "wichant600", "{=mfywicnpc02}Qiana", new ConversationSentence.OnConditionDelegate(() => CanResur(2)), new ConversationSentence.OnConsequenceDelegate(() => target = 2), 100, null, null);
            starter.AddPlayerLine("wichant513", "wichant500", "wichant600", "{=mfywicnpc03}Mina", new ConversationSentence.OnConditionDelegate(() => CanResur(3)), new ConversationSentence.OnConsequenceDelegate(() => target = 3), 100, null, null);
            starter.AddPlayerLine("wichant514", "wichant500", "wichant600", "{=mfywicnpc04}Belladonna", new ConversationSentence.OnConditionDelegate(() => CanResur(4)), new ConversationSentence.OnConsequenceDelegate(() => target = 4), 100, null, null);
            starter.AddPlayerLine("wichant515", "wichant500", "wichant600", "{=mfywicnpc05}Linda", new ConversationSentence.OnConditionDelegate(() => CanResur(5)), new ConversationSentence.OnConsequenceDelegate(() => target = 5), 100, null, null);
            starter.AddPlayerLine("wichant516", "wichant500", "wichant600", "{=mfywicnpc06}Adrianne", new ConversationSentence.OnConditionDelegate(() => CanResur(6)), new ConversationSentence.OnConsequenceDelegate(() => target = 6), 100, null, null);
            starter.AddPlayerLine("wichant517", "wichant500", "wichant600", "{=mfywicnpc07}Laura", new ConversationSentence.OnConditionDelegate(() => CanResur(7)), new ConversationSentence.OnConsequenceDelegate(() => target = 7), 100, null, null);
            starter.AddPlayerLine("wichant518", "wichant500", "wichant600", "{=mfywicnpc08}Audre", new ConversationSentence.OnConditionDelegate(() => CanResur(8)), new ConversationSentence.OnConsequenceDelegate(() => target = 8), 100, null, null);
            starter.AddPlayerLine("wichant519", "wichant500", "wichant600", "{=mfywicnpc09}Su Lan", new ConversationSentence.OnConditionDelegate(() => CanResur(9)), new ConversationSentence.OnConsequenceDelegate(() => target = 9), 100, null, null);
            starter.AddPlayerLine("wichant520", "wichant500", "wichant600", "{=mfywicnpc10}Kally", new ConversationSentence.OnConditionDelegate(() => CanResur(10)), new ConversationSentence.OnConsequenceDelegate(() => target = 10), 100, null, null);
            starter.AddPlayerLine("wichant521", "wichant500", "wichant600", "{=mfywicnpc11}Fenella", new ConversationSentence.OnConditionDelegate(() => CanResur(11)), new ConversationSentence.OnConsequenceDelegate(() => target = 11), 100, null, null);
            starter.AddPlayerLine("wichant522", "wichant500", "wichant600", "{=mfywicnpc12}Layana", new ConversationSentence.OnConditionDelegate(() => CanResur(12)), new ConversationSentence.OnConsequenceDelegate(() => target = 12), 100, null, null);
            starter.AddPlayerLine("wichant523", "wichant500", "wichant600", "{=mfywicnpc13}Yoselin", new ConversationSentence.OnConditionDelegate(() => CanResur(13)), new ConversationSentence.OnConsequenceDelegate(() => target = 13), 100, null, null);
            // Indices 50 to 52 also need the Male_Companions setting to be enabled.
            starter.AddPlayerLine("wichant524", "wichant500", "wichant600", "{=mfywicnpc50}Sir Vitomir", new ConversationSentence.OnConditionDelegate(() => CanResur(50) && Women_In_Calradia.Settings.Instance.Male_Companions == true), new ConversationSentence.OnConsequenceDelegate(() => target = 50), 100, null, null);
            starter.AddPlayerLine("wichant525", "wichant500", "wichant600", "{=mfywicnpc51}Franz", new ConversationSentence.OnConditionDelegate(() => CanResur(51) && Women_In_Calradia.Settings.Instance.Male_Companions == true), new ConversationSentence.OnConsequenceDelegate(() => target = 51), 100, null, null);
            starter.AddPlayerLine("wichant526", "wichant500", "wichant600", "{=mfywicnpc52}Lethwin", new ConversationSentence.OnConditionDelegate(() => CanResur(52) && Women_In_Calradia.Settings.Instance.Male_Companions == true), new ConversationSentence.OnConsequenceDelegate(() => target = 52), 100, null, null);


            // Herdis is offered only when the module with id "NavalDLC" is active, as ZALVERO_Gen spawns her only then.
            starter.AddPlayerLine("wichant527", "wichant500", "wichant600", "{=mfywicnpc14}Herdis", new ConversationSentence.OnConditionDelegate(() => CanResur(14) && ModuleHelper.GetActiveModules().ContainsQ((ModuleInfo a) => ((a != null) ? a.Id : null) == "NavalDLC") != false), new ConversationSentence.OnConsequenceDelegate(() => target = 14), 100, null, null);




            // Leaves the spawn menu without setting target.
            starter.AddPlayerLine("wichant5b", "wichant500", "wichantenter", "{=mfywicmct11}Go Back", null, null, 100, null);
            // Two NPC lines share this id and token. When IsDead(target) holds, the priority 101
            // line below wins over this priority 100 one, so the player is told about the extra
            // charge.
            starter.AddDialogLine("wichant600", "wichant600", "wichant601", "{=mfywicmct38}Do you want to spawn that character?", null, null, 100, null);
            // IsDead also assigns target. Here it is passed target itself, so the value does not
            // change.
            starter.AddDialogLine("wichant600", "wichant600", "wichant601", "{=mfywicmct39}That character has already died once or left this world. A little extra is needed in this case.", new ConversationSentence.OnConditionDelegate(() => IsDead(target)), null, 101, null);
            // Only one of the two confirm lines can show, since their conditions are opposite. A
            // living-but-absent character spawns for free, and a dead one costs 200,000 gold.
            starter.AddPlayerLine("wichant602", "wichant601", "wichantenter", "{=mfywicmct40}Please do that.", new ConversationSentence.OnConditionDelegate(() => IsDead(target) == false), new ConversationSentence.OnConsequenceDelegate(() => Resur_Operation(target, false)), 100, null, null);
            // Resur_Price greys this option out below 200,000 gold. Resur_Operation receives true,
            // so it charges that amount before generating.
            starter.AddPlayerLine("wichant603", "wichant601", "wichantenter", "{=mfywicmct40}Please do that.", new ConversationSentence.OnConditionDelegate(() => IsDead(target)), new ConversationSentence.OnConsequenceDelegate(() => Resur_Operation(target, true)), 100, new ConversationSentence.OnClickableConditionDelegate(Resur_Price), null);
            starter.AddPlayerLine("wichant604", "wichant601", "wichantenter", "{=mfywicmct11}Go Back", null, null, 100, null);

        }



        /// <summary>
        /// True only when the current conversation partner is the merchant and the player has not
        /// met her yet. When she cannot be found it returns false.
        /// </summary>
        private bool Isfirstmet()
        {
            // Findmerchant scans all living heroes on every call, so this runs that scan each time
            // the start line is evaluated.
            Hero h = Findmerchant();
            if (h != null)
            {
                if (Hero.OneToOneConversationHero == h && h.HasMet == false)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// True when the conversation partner is the merchant. A null partner never matches, and
        /// neither does a missing merchant.
        /// </summary>
        private bool Ishemerchant()
        {
            Hero h = Findmerchant();
            if (h != null)
            {
                if (Hero.OneToOneConversationHero != null && Hero.OneToOneConversationHero == h)
                {

                    return true;

                }
            }

            return false;
        }


        /// <summary>
        /// Returns the first living hero whose template id is "ZALVERO_Merchant", or null if there
        /// is none. A dead merchant is therefore treated as absent by every caller.
        /// </summary>
        private Hero? Findmerchant()
        {
            string templateId = "ZALVERO_Merchant";

            foreach (Hero? isme in Hero.AllAliveHeroes)
            {
                // The null-conditional chain skips heroes with a null entry or no template instead
                // of throwing.
                if (isme?.Template?.StringId == templateId)
                {
                    return isme;
                }
            }
            return null;
        }


        /// <summary>
        /// Allows a rumor purchase only when at least one full day has passed since cooltime1 and
        /// the main hero holds at least 1,000 gold. The tooltip text is produced whether or not the
        /// purchase is allowed.
        /// </summary>
        private bool HintCondition(out TextObject? text)
        {
            bool enough;

            // ElapsedDaysUntilNow measures campaign time since the stored moment, so the block
            // lasts one in-game day from the fifth purchase, not until a calendar day boundary.
            if (cooltime1.ElapsedDaysUntilNow >= 1)
            {
                if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= 1000)
                { enough = true; }
                else { enough = false; }
            }
            else { enough = false;}
            // The displayed price is the preformatted string "1,000". OkGoAhead deducts the number
            // 1000 separately, so the two must be kept in step.
            text = new TextObject("{=mfywicsm87}{Price} Gold is required for this action. You can only do it five times a day.", null); text.SetTextVariable("Price", "1,000"); return enough;

        }

        /// <summary>
        /// Charges 1,000 gold, reports the payment, and advances the daily rumor counter.
        /// </summary>
        private void OkGoAhead()
        {
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-1000);

            TextObject message = new TextObject("{=mfywicsm86}You paid {Price} Gold.", null); message.SetTextVariable("Price", "1,000");
            InformationManager.DisplayMessage(new InformationMessage(message.ToString()));

            // Worked sequence: purchases one to four raise hintcount from 0 to 4. The fifth sees
            // 4, records the time and resets the count to 0, so HintCondition then blocks buying
            // for one day. That gives five rumors per cooldown.
            if (hintcount >= 4)
            {
                cooltime1 = CampaignTime.Now; hintcount = 0;
            }
            else { hintcount++; }
        }

        /// <summary>
        /// Picks one of four rumor groups, then one entry inside it, and publishes the chosen text
        /// as the global "Comment" variable. Nothing is returned through its result, which is
        /// always true.
        /// </summary>
        private bool Hint()
        {
            TextObject rumor;
            int next;
            // Next(4) gives 0 to 3: gift preferences, partner preferences, general tips, and perk
            // or miscellaneous remarks.
            next = random.Next(4);
            switch (next)
            {
                case 0:
                    rumor = new TextObject("{=mfywicmct50}From what I hear, {Hero}'s favorite tournament gift is {Category}.", null);
                    // Next(15) gives 0 to 14, one entry per named hero, in the same index order as
                    // the spawn menu.
                    switch (random.Next(15))
                    {
                        case 0:
                            // Each entry fills both {Hero} and {Category} on the template created
                            // above.
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc00}Sonadel", null)); rumor.SetTextVariable("Category", new TextObject("{=iFg5N7r3}One Handed Weapon", null));
                            break;
                        case 1:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc01}Anette", null)); rumor.SetTextVariable("Category", new TextObject("{=haax8kMa}Polearm", null));
                            break;
                        case 2:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc02}Qiana", null)); rumor.SetTextVariable("Category", new TextObject("{=FvYhaE3z}Banner", null));
                            break;
                        case 3:
                            // Some cases replace rumor with a different template that has no
                            // {Category}. Only {Hero} is set on those.
                            rumor = new TextObject("{=mfywicmct51}From what I hear, {Hero} is fine with any gift.", null); rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc03}Mina", null));
                            break;
                        case 4:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc04}Belladonna", null));  rumor.SetTextVariable("Category", new TextObject("{=HkfY3Ds5}Body Armor", null));
                            break;
                        case 5:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc05}Linda", null)); rumor.SetTextVariable("Category", new TextObject("{=mountnoun}Mount", null));
                            break;
                        case 6:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc06}Adrianne", null)); rumor.SetTextVariable("Category", new TextObject("{=baHmYsx3}Two Handed Weapon", null));
                            break;
                        case 7:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc07}Laura", null)); rumor.SetTextVariable("Category", new TextObject("{=O3dhjtOS}Head Armor", null));
                            break;
                        case 8:
                            // Like case 3, this swaps in a template without {Category}, so only
                            // the hero is set.
                            rumor = new TextObject("{=mfywicmct52}From what I hear, {Hero}'s favorite tournament gifts are items with a high tier.", null); rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc08}Audre", null));
                            break;
                        case 9:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc09}Su Lan", null)); rumor.SetTextVariable("Category", new TextObject("{=oiSW6MyB}Chest Armor", null));
                            break;
                        case 10:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc10}Kally", null)); rumor.SetTextVariable("Category", new TextObject("{=7Xynf4IA}Hand Armor", null));
                            break;
                        case 11:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc11}Fenella", null)); rumor.SetTextVariable("Category", new TextObject("{=11aiaODt}Foot Armor", null));
                            break;
                        case 12:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc12}Layana", null)); rumor.SetTextVariable("Category", new TextObject("{=FvYhaE3z}Banner", null));
                            break;
                        case 13:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc13}Yoselin", null)); rumor.SetTextVariable("Category", new TextObject("{=haax8kMa}Polearm", null));
                            break;
                        case 14:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc14}Herdis", null));  rumor.SetTextVariable("Category", new TextObject("{=MW8rlyfL}Thrown", null));
                            break;
                    }
                    // The text is set globally so that the "{Comment}" placeholder on line
                    // "wichant120" resolves to this rumor.
                    MBTextManager.SetTextVariable("Comment", rumor);

                    break;
                case 1:
                    rumor = new TextObject("{=mfywicmct53}From what I hear, {Hero} prefers someone who is skilled in {Category}.", null);
                    // A second 0 to 14 roll, independent of the first, picks whose preference is
                    // revealed.
                    switch (random.Next(15))
                    {
                        case 0:
                            // The skill name is turned into a string and wrapped in a new
                            // TextObject, so the localized name at this moment is what gets shown.
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc00}Sonadel", null)); rumor.SetTextVariable("Category", new TextObject(DefaultSkills.Crafting.Name.ToString(), null));
                            break;
                        case 1:
                            // Trait entries replace the skill template with one that talks about
                            // traits, then fill both variables.
                            rumor = new TextObject("{=mfywicmct54}From what I hear, {Hero} prefers someone with {Category} traits.", null); rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc01}Anette", null)); rumor.SetTextVariable("Category", new TextObject(DefaultTraits.Valor.Name.ToString(), null));
                            break;
                        case 2:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc02}Qiana", null)); rumor.SetTextVariable("Category", new TextObject(DefaultSkills.Bow.Name.ToString(), null));
                            break;
                        case 3:
                            rumor = new TextObject("{=mfywicmct54}From what I hear, {Hero} prefers someone with {Category} traits.", null); rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc03}Mina", null)); rumor.SetTextVariable("Category", new TextObject(DefaultTraits.Mercy.Name.ToString(), null));
                            break;
                        case 4:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc04}Belladonna", null));  rumor.SetTextVariable("Category", new TextObject(DefaultSkills.Charm.Name.ToString(), null));
                            break;
                        case 5:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc05}Linda", null)); rumor.SetTextVariable("Category", new TextObject(DefaultSkills.Riding.Name.ToString(), null));
                            break;
                        case 6:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc06}Adrianne", null)); rumor.SetTextVariable("Category", new TextObject(DefaultSkills.TwoHanded.Name.ToString(), null));
                            break;
                        case 7:
                            rumor = new TextObject("{=mfywicmct54}From what I hear, {Hero} prefers someone with {Category} traits.", null); rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc07}Laura", null)); rumor.SetTextVariable("Category", new TextObject(DefaultTraits.Calculating.Name.ToString(), null));
                            break;
                        case 8:
                            // This entry names no skill or trait, so its template has only {Hero}.
                            rumor = new TextObject("{=mfywicmct55}From what I hear, {Hero} prefers someone with a lot of wealth.", null); rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc08}Audre", null));
                            break;
                        case 9:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc09}Su Lan", null)); rumor.SetTextVariable("Category", new TextObject(DefaultSkills.Engineering.Name.ToString(), null));
                            break;
                        case 10:
                            rumor = new TextObject("{=mfywicmct54}From what I hear, {Hero} prefers someone with {Category} traits.", null); rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc10}Kally", null)); rumor.SetTextVariable("Category", new TextObject(DefaultTraits.Honor.Name.ToString(), null));
                            break;
                        case 11:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc11}Fenella", null)); rumor.SetTextVariable("Category", new TextObject(DefaultSkills.Polearm.Name.ToString(), null));
                            break;
                        case 12:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc12}Layana", null)); rumor.SetTextVariable("Category", new TextObject(DefaultSkills.Leadership.Name.ToString(), null));
                            break;
                        case 13:
                            rumor = new TextObject("{=mfywicmct54}From what I hear, {Hero} prefers someone with {Category} traits.", null); rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc13}Yoselin", null)); rumor.SetTextVariable("Category", new TextObject(DefaultTraits.Generosity.Name.ToString(), null));
                            break;
                        case 14:
                            rumor.SetTextVariable("Hero", new TextObject("{=mfywicnpc14}Herdis", null)); rumor.SetTextVariable("Category", new TextObject(DefaultSkills.Throwing.Name.ToString(), null));
                            break;
                    }

                    // The result is published through the same global variable as in the gift
                    // case.
                    MBTextManager.SetTextVariable("Comment", rumor);
                    break;
                case 2:
                    // General tips use fixed sentences with no variables. Next(5) picks one of the
                    // five.
                    switch (random.Next(5))
                    {
                        case 0:
                            rumor = new TextObject("{=mfywicmct56}It is said that you can treat your companions in the settlement when your companions are injured.", null);
                            MBTextManager.SetTextVariable("Comment", rumor);
                            break;
                        case 1:
                            rumor = new TextObject("{=mfywicmct57}It is said that your companions can treat you in the settlement when you are injured.", null);
                            MBTextManager.SetTextVariable("Comment", rumor);
                            break;
                        case 2:
                            rumor = new TextObject("{=mfywicmct58}It's said that if your party is running low on food, you can go hunting by talking to your colleagues outside.", null);
                            MBTextManager.SetTextVariable("Comment", rumor);
                            break;
                        case 3:
                            rumor = new TextObject("{=mfywicmct59}It's said that if you run out of stamina at the blacksmith, your colleague can help boost your stamina.", null);
                            MBTextManager.SetTextVariable("Comment", rumor);
                            break;
                        case 4:
                            rumor = new TextObject("{=mfywicmct60}It is said that you can teach your colleagues if your weapons skill level is high.", null);
                            MBTextManager.SetTextVariable("Comment", rumor);
                            break;
                    }
                    break;
                case 3:
                    // Next(4) picks one of four remarks. Only the first two need a perk name.
                    switch (random.Next(4))
                    {
                        case 0:
                            rumor = new TextObject("{=mfywicmct61}If you have {PerkName} perk, it's said you can use it in certain situations.", null);
                            // {PerkName} is set as a global text variable rather than on rumor, so
                            // the template resolves it from MBTextManager when rendered.
                            MBTextManager.SetTextVariable("PerkName", DefaultPerks.Charm.Virile.Name, false);
                            MBTextManager.SetTextVariable("Comment", rumor);
                            break;
                        case 1:
                            rumor = new TextObject("{=mfywicmct62}If you have {PerkName} perk, it's said to be particularly attractive to the opposite sexes.", null);
                            // Same global-variable approach as above, with a different perk name.
                            MBTextManager.SetTextVariable("PerkName", DefaultPerks.Charm.InBloom.Name, false);
                            MBTextManager.SetTextVariable("Comment", rumor);
                            break;
                        case 2:
                            rumor = new TextObject("{=mfywicmct63}I was going to say something, but what was it? I forgot.", null);
                            MBTextManager.SetTextVariable("Comment", rumor);
                            break;
                        case 3:
                            rumor = new TextObject("{=mfywicmct64}If you lose the hot butter you bought from me, you have to buy it back from me.", null);
                            MBTextManager.SetTextVariable("Comment", rumor);
                            break;
                    }
                    break;
            }

            // Always true, so the condition never hides the rumor line. A failure to set "Comment"
            // would show whatever text the variable held before.
            return true;
        }

        /// <summary>
        /// Prices the suspicious potion at 10,000 times a band multiplier taken from buycount: 20
        /// to 49 gives 12,000, 50 to 89 gives 15,000, and 90 to 149 gives 20,000. It allows the
        /// purchase only when the main hero's gold covers that amount.
        /// </summary>
        private bool Anti_Aging_price_0(out TextObject? text)
        {
            bool enough; int BASEPRICE = 10000; int PRICE; PRICE = BASEPRICE;

            if (buycount >= 20)
            {

                if (buycount >= 20 && buycount < 50)
                {
                    // A float multiply then truncation to int. For example, 10,000 × 1.2 gives
                    // 12,000.
                    PRICE = (int)(PRICE * 1.2f);
                }
                else if (buycount >= 50 && buycount < 90)
                {
                    PRICE = (int)(PRICE * 1.5f);
                }
                else if (buycount >= 90 && buycount < 150)
                {
                    PRICE = PRICE * 2;
                }
                else
                {
                    PRICE = (int)(PRICE * 2.5f);
                }            
            }

            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            // Unlike the equipment prices, Price here is set to the computed int, so the tooltip
            // follows the band automatically.
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", PRICE); return enough;
        }

        /// <summary>
        /// Same bands as Anti_Aging_price_0 on a 25,000 base: 30,000, then 37,500, then 50,000.
        /// </summary>
        private bool Anti_Aging_price_1(out TextObject? text)
        {
            bool enough; int BASEPRICE = 25000; int PRICE; PRICE = BASEPRICE;
            if (buycount >= 20)
            {

                if (buycount >= 20 && buycount < 50)
                {
                    PRICE = (int)(PRICE * 1.2f);
                }
                else if (buycount >= 50 && buycount < 90)
                {
                    PRICE = (int)(PRICE * 1.5f);
                }
                else if (buycount >= 90 && buycount < 150)
                {
                    PRICE = PRICE * 2;
                }
                else
                {
                    PRICE = (int)(PRICE * 2.5f);
                }
            }
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            { 
                enough = true;
            }
            else
            {
                enough = false;
            }
            // The tooltip always shows the current banded price, even when the option is not
            // clickable.
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", PRICE); 
            return enough;

        }



        /// <summary>
        /// Same bands on a 50,000 base: 60,000, then 75,000, then 100,000.
        /// </summary>
        private bool Anti_Aging_price_2(out TextObject? text)
        { 
                bool enough; int BASEPRICE = 50000; int PRICE; PRICE = BASEPRICE;
                if (buycount >= 20)
                {

                    if (buycount >= 20 && buycount < 50)
                    {
                        PRICE = (int)(PRICE * 1.2f);
                    }
                    else if (buycount >= 50 && buycount < 90)
                    {
                        PRICE = (int)(PRICE * 1.5f);
                    }
                    else if (buycount >= 90 && buycount < 150)
                    {
                        PRICE = PRICE * 2;
                    }
                    else
                    {
                        PRICE = (int)(PRICE * 2.5f);
                    }
                }
                if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
                { 
                    enough = true;
                }
                else
                {
                    enough = false;
                }
                text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", PRICE); return enough;

        }


        /// <summary>
        /// Repeats the band calculation from Anti_Aging_price_0, so the charge matches the price
        /// the player saw. Changing a band in one place only would make them disagree.
        /// </summary>
        private void Anti_Aging_0()
        {

            int BASEPRICE = 10000; int PRICE; PRICE = BASEPRICE;
            if (buycount >= 20)
            {

                if (buycount >= 20 && buycount < 50)
                {
                    PRICE = (int)(PRICE * 1.2f);
                }
                else if (buycount >= 50 && buycount < 90)
                {
                    PRICE = (int)(PRICE * 1.5f);
                }
                else if (buycount >= 90 && buycount < 150)
                {
                    PRICE = PRICE * 2;
                }
                else
                {
                    PRICE = (int)(PRICE * 2.5f);
                }
            }
            // The potion is not an inventory item. Ownership is only this persisted counter, which
            // ZALVERO_Library reads through the behavior passed in.
            Inventory[0] = Inventory[0] + 1;
            // The gold check was made by the clickable condition before this consequence ran. This
            // method does not check gold again.
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-PRICE);


            // Shows the computed price and the item name as a quick notice for 2000.
            TextObject totext = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}", null); totext.SetTextVariable("Price", PRICE); totext.SetTextVariable("Item", new TextObject("{=mfywicsm79}Suspicious Anti-Aging Potion", null));
            TaleWorlds.Core.MBInformationManager.AddQuickInformation(totext, 2000);


            // The count rises only after the price is taken. For example, at buycount 19 this
            // purchase costs 10,000, then the count becomes 20 and the next suspicious potion
            // costs 12,000.
            if (buycount <= 100) { buycount++; }
        }

        /// <summary>
        /// Purchase for the normal potion: same bands as Anti_Aging_price_1, then slot 1 grows by
        /// one, then the charge.
        /// </summary>
        private void Anti_Aging_1()
        {
            int BASEPRICE = 25000; int PRICE; PRICE = BASEPRICE;
            if (buycount >= 20)
            {

                if (buycount >= 20 && buycount < 50)
                {
                    PRICE = (int)(PRICE * 1.2f);
                }
                else if (buycount >= 50 && buycount < 90)
                {
                    PRICE = (int)(PRICE * 1.5f);
                }
                else if (buycount >= 90 && buycount < 150)
                {
                    PRICE = PRICE * 2;
                }
                else
                {
                    PRICE = (int)(PRICE * 2.5f);
                }
            }
            Inventory[1] = Inventory[1] + 1;
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-PRICE);

            TextObject totext = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}", null); totext.SetTextVariable("Price", PRICE); totext.SetTextVariable("Item", new TextObject("{=mfywicsm80}Anti-Aging Potion", null));
            TaleWorlds.Core.MBInformationManager.AddQuickInformation(totext, 2000);

            // Every potion quality shares this one counter, so buying any quality moves all three
            // prices toward the next band.
            if (buycount <= 100) { buycount++; }
        }



        /// <summary>
        /// Purchase for the proven potion: same bands as Anti_Aging_price_2, then slot 2 grows by
        /// one, then the charge.
        /// </summary>
        private void Anti_Aging_2()
        {
            int BASEPRICE = 50000; int PRICE; PRICE = BASEPRICE;
            if (buycount >= 20)
            {

                if (buycount >= 20 && buycount < 50)
                {
                    PRICE = (int)(PRICE * 1.2f);
                }
                else if (buycount >= 50 && buycount < 90)
                {
                    PRICE = (int)(PRICE * 1.5f);
                }
                else if (buycount >= 90 && buycount < 150)
                {
                    PRICE = PRICE * 2;
                }
                else
                {
                    PRICE = (int)(PRICE * 2.5f);
                }
            }
            Inventory[2] = Inventory[2] + 1;
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-PRICE);

            TextObject totext = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}", null); totext.SetTextVariable("Price", PRICE); totext.SetTextVariable("Item", new TextObject("{=mfywicsm81}Proven Anti-Aging Potion", null));
            TaleWorlds.Core.MBInformationManager.AddQuickInformation(totext, 2000);

            if (buycount <= 100) { buycount++; }
        }

        /// <summary>
        /// True from the first markup band onward, which makes the question about the changed price
        /// available.
        /// </summary>
        private bool Whydouble()
        {
            if ( buycount >= 20)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Decides whether a hero can be offered a potion from their own conversation. Lords
        /// qualify with a relation of at least 20 and a clan not at war with the player's, when
        /// either side has no kingdom or the two kingdoms are at peace. Wanderers qualify only as
        /// companions in the player clan. Any exception yields false.
        /// </summary>
        private bool Can_Talk_AntiAging(Hero hero)
        {
            

            try
            {
                // A lord with relation below 20, or with no clan, skips this block and goes on to
                // the wanderer test below.
                if (hero.IsLord && (hero.GetRelationWithPlayer() >= 20) && hero.Clan != null)
                {
                   
                    if ((hero.Clan.IsAtWarWith(Clan.PlayerClan) == false))//클랜 같이 적대라면 Fales
                    {
                        // If either clan has no kingdom, the clan-level peace above is enough.
                        if ((hero.Clan.Kingdom == null) || (Clan.PlayerClan.Kingdom == null))//상대가 킹덤 여부 null일때 대화 가능
                        {
                            return true;
                        }
                        else if ((hero.Clan.Kingdom != null) && (Clan.PlayerClan.Kingdom != null))//상대가 있어도 평화 유지중
                        {
                            if ((hero.Clan.Kingdom.IsAtWarWith(Clan.PlayerClan.Kingdom) == false))
                            {
                                return true;
                            }
                        }
                    }
                    // Reached by a qualifying lord whose kingdom is at war with the player's. It
                    // returns without trying the wanderer test.
                    return false;
                }

                  if (hero.IsWanderer && hero.Clan != null)
                  {

                      // Both tests must hold: the hero must be in the player's clan and be flagged
                      // as the player's companion.
                      if (hero.Clan == Clan.PlayerClan && hero.IsPlayerCompanion == true)
                      {
                          return true;

                      }
                  }
            }
            catch
            {
                return false;
            }

            // Reached by heroes that are neither a qualifying lord nor a player companion
            // wanderer.
            return false;
        }

        /// <summary>
        /// Checks only that "wic_helmet_0" can be looked up. Its presence is what makes the
        /// equipment menu visible.
        /// </summary>
        private bool AnyInvisibleEquipment()
        {

            ItemObject it = TaleWorlds.ObjectSystem.MBObjectManager.Instance.GetObject<ItemObject>("wic_helmet_0");
            if (it == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fixed-price check for the worn helmet. The number compared against gold and the
        /// preformatted display string are separate literals and must match.
        /// </summary>
        private bool Invisible_Helmet_price_0(out TextObject? text)
        {
            bool enough; int PRICE; PRICE = 30000;
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", "30,000"); return enough;
        }
        /// <summary>
        /// Fixed 50,000 check for the normal helmet, with the same pairing of number and display
        /// string.
        /// </summary>
        private bool Invisible_Helmet_price_1(out TextObject? text)
        {
            bool enough; int PRICE; PRICE = 50000;
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", "50,000"); return enough;
        }
        /// <summary>
        /// Fixed 200,000 check for the fine helmet.
        /// </summary>
        private bool Invisible_Helmet_price_2(out TextObject? text)
        {
            bool enough; int PRICE; PRICE = 200000;
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", "200,000"); return enough;
        }
        /// <summary>
        /// Fixed 600,000 check for the legendary helmet.
        /// </summary>
        private bool Invisible_Helmet_price_3(out TextObject? text)
        {
            bool enough; int PRICE; PRICE = 600000;
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", "600,000"); return enough;
        }

        /// <summary>
        /// Fixed 10,000 check for the worn shoulder guards.
        /// </summary>
        private bool Invisible_Shoulder_price_0(out TextObject? text)
        {
            bool enough; int PRICE; PRICE = 10000;
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", "10,000"); return enough;
        }
        /// <summary>
        /// Fixed 30,000 check for the normal shoulder guards.
        /// </summary>
        private bool Invisible_Shoulder_price_1(out TextObject? text)
        {
            bool enough; int PRICE; PRICE = 30000;
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", "30,000"); return enough;
        }
        /// <summary>
        /// Fixed 120,000 check for the fine shoulder guards.
        /// </summary>
        private bool Invisible_Shoulder_price_2(out TextObject? text)
        {
            bool enough; int PRICE; PRICE = 120000;
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", "120,000"); return enough;
        }
        /// <summary>
        /// Fixed 300,000 check for the legendary shoulder guards.
        /// </summary>
        private bool Invisible_Shoulder_price_3(out TextObject? text)
        {
            bool enough; int PRICE; PRICE = 300000;
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", "300,000"); return enough;
        }


        /// <summary>
        /// Adds one item to the main party's item roster, then deducts the hard-coded price, which
        /// must match Invisible_Helmet_price_0. The notice uses the item's own name.
        /// </summary>
        private void Invisible_Helmet_0()
        {
            ItemObject it = TaleWorlds.ObjectSystem.MBObjectManager.Instance.GetObject<ItemObject>("wic_helmet_0");
            // The item goes into the party roster and is not equipped on any hero.
            TaleWorlds.CampaignSystem.Party.MobileParty.MainParty.ItemRoster.AddToCounts(it, 1);
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-30000);
            TextObject message = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}.", null); message.SetTextVariable("Price", "30,000"); message.SetTextVariable("Item", it.Name);
            MBInformationManager.AddQuickInformation(message, 4000);


        }
        /// <summary>
        /// Same flow for "wic_helmet_1" at 50,000.
        /// </summary>
        private void Invisible_Helmet_1()
        {
            ItemObject it = TaleWorlds.ObjectSystem.MBObjectManager.Instance.GetObject<ItemObject>("wic_helmet_1");
            TaleWorlds.CampaignSystem.Party.MobileParty.MainParty.ItemRoster.AddToCounts(it, 1);
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-50000);
            TextObject message = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}.", null); message.SetTextVariable("Price", "50,000"); message.SetTextVariable("Item", it.Name);
            MBInformationManager.AddQuickInformation(message, 4000);
        }
        /// <summary>
        /// Same flow for "wic_helmet_2" at 200,000.
        /// </summary>
        private void Invisible_Helmet_2()
        {
            ItemObject it = TaleWorlds.ObjectSystem.MBObjectManager.Instance.GetObject<ItemObject>("wic_helmet_2");
            TaleWorlds.CampaignSystem.Party.MobileParty.MainParty.ItemRoster.AddToCounts(it, 1);
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-200000);
            TextObject message = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}.", null); message.SetTextVariable("Price", "200,000"); message.SetTextVariable("Item", it.Name);
            MBInformationManager.AddQuickInformation(message, 4000);
        }
        /// <summary>
        /// Same flow for "wic_helmet_3" at 600,000.
        /// </summary>
        private void Invisible_Helmet_3()
        {
            ItemObject it = TaleWorlds.ObjectSystem.MBObjectManager.Instance.GetObject<ItemObject>("wic_helmet_3");
            TaleWorlds.CampaignSystem.Party.MobileParty.MainParty.ItemRoster.AddToCounts(it, 1);
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-600000);
            TextObject message = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}.", null); message.SetTextVariable("Price", "600,000"); message.SetTextVariable("Item", it.Name);
            MBInformationManager.AddQuickInformation(message, 4000);
        }


        /// <summary>
        /// Same flow for "wic_shoulder_0" at 10,000.
        /// </summary>
        private void Invisible_Shoulder_0()
        {
            ItemObject it = TaleWorlds.ObjectSystem.MBObjectManager.Instance.GetObject<ItemObject>("wic_shoulder_0");
            TaleWorlds.CampaignSystem.Party.MobileParty.MainParty.ItemRoster.AddToCounts(it, 1);
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-10000);
            TextObject message = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}.", null); message.SetTextVariable("Price", "10,000"); message.SetTextVariable("Item", it.Name);
            MBInformationManager.AddQuickInformation(message, 4000);
        }
        /// <summary>
        /// Same flow for "wic_shoulder_1" at 30,000.
        /// </summary>
        private void Invisible_Shoulder_1()
        {
            ItemObject it = TaleWorlds.ObjectSystem.MBObjectManager.Instance.GetObject<ItemObject>("wic_shoulder_1");
            TaleWorlds.CampaignSystem.Party.MobileParty.MainParty.ItemRoster.AddToCounts(it, 1);
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-30000);
            TextObject message = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}.", null); message.SetTextVariable("Price", "30,000"); message.SetTextVariable("Item", it.Name);
            MBInformationManager.AddQuickInformation(message, 4000);
        }
        /// <summary>
        /// Same flow for "wic_shoulder_2" at 120,000.
        /// </summary>
        private void Invisible_Shoulder_2()
        {
            ItemObject it = TaleWorlds.ObjectSystem.MBObjectManager.Instance.GetObject<ItemObject>("wic_shoulder_2");
            TaleWorlds.CampaignSystem.Party.MobileParty.MainParty.ItemRoster.AddToCounts(it, 1);
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-120000);
            TextObject message = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}.", null); message.SetTextVariable("Price", "120,000"); message.SetTextVariable("Item", it.Name);
            MBInformationManager.AddQuickInformation(message, 4000);

        }
        /// <summary>
        /// Same flow for "wic_shoulder_3" at 300,000.
        /// </summary>
        private void Invisible_Shoulder_3()
        {
            ItemObject it = TaleWorlds.ObjectSystem.MBObjectManager.Instance.GetObject<ItemObject>("wic_shoulder_3");
            TaleWorlds.CampaignSystem.Party.MobileParty.MainParty.ItemRoster.AddToCounts(it, 1);
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-300000);
            TextObject message = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}.", null); message.SetTextVariable("Price", "300,000"); message.SetTextVariable("Item", it.Name);
            MBInformationManager.AddQuickInformation(message, 4000);
        }

        //버터
        private bool Hot_Butter_price_0(out TextObject? text)
        {
            // Single fixed price. The option's condition (Inventory[3] == 0) limits the purchase to
            // while no butter is counted.
            bool enough; int PRICE; PRICE = 300000;
           

            // Only greys the option out. The option's visibility is decided by the inline
            // condition on the dialog line.
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= PRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            text = new TextObject("{=mfywicsm77}This item is priced at {Price} Gold. {Price} Gold is required.", null); text.SetTextVariable("Price", "300,000"); return enough;
        }

        /// <summary>
        /// Butter is tracked only in Inventory[3], not as a roster item. After this increment the
        /// buy option stays hidden until the count returns to 0.
        /// </summary>
        private void Hot_Butter_0()
        {
            Inventory[3] = Inventory[3] + 1;
            TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-300000);

            TextObject totext = new TextObject("{=mfywicsm78}You paid {Price} Gold and received {Item}.", null); totext.SetTextVariable("Price", "300,000"); totext.SetTextVariable("Item", new TextObject("{=mfywicsm84}Hot Butter", null));
            MBInformationManager.AddQuickInformation(totext, 4000);
        }


        // 주인공 투입

        private bool CanResur(int number)
        {
            // Returns false when any living hero's template id is "malfoycustom_" or
            // "malfoycustom2_" followed by the number. For example, 3 checks "malfoycustom_3" and
            // "malfoycustom2_3". It also returns false when there is no current campaign, so no
            // spawn option shows then.
            if (Campaign.Current?.AliveHeroes != null)
            {
                foreach (Hero h in Campaign.Current.AliveHeroes)
                {
                    if (h != null)
                    {
                        if (h.Template?.StringId != null)
                        {
                            // Concatenating an int produces the decimal text, so index 50 matches
                            // "malfoycustom_50".
                            if (h.Template.StringId == "malfoycustom_" + number) { return false; }
                            if (h.Template.StringId == "malfoycustom2_" + number) { return false; }
                           
                        }
                    }
                }
                // No living hero carries either template id, so the option may be shown.
                return true;
            }

            return false;
        }


        /// <summary>
        /// Returns true when a dead or disabled hero with one of the two template ids for the
        /// number exists and is not hidden in the encyclopedia. It also writes the number into
        /// target.
        /// </summary>
        private bool IsDead(int number) //죽었나?
        {
            // Both callers in this file pass target itself, so this assignment leaves the value
            // unchanged.
            target = number;
            if (Campaign.Current?.DeadOrDisabledHeroes != null)
            {
                foreach (Hero h in Campaign.Current.DeadOrDisabledHeroes)
                {
                    if (h != null)
                    {
                        if (h.Template?.StringId != null && h != null)
                        {
                            // Comparing the nullable flag to false also fails when CharacterObject
                            // is null, so such heroes are not counted as dead here.
                            if (h.CharacterObject?.HiddenInEncyclopedia == false)
                            {
                                if (h.Template.StringId == "malfoycustom_" + number) { return true; }
                                if (h.Template.StringId == "malfoycustom2_" + number) { return true; }
                            }
                        }

                    }
                }

                // Only visible dead heroes count. A hero that is absent but not among the dead
                // takes the free spawn path.
                return false;
            }

            return false;
        }


        /// <summary>
        /// Checks the flat 200,000 fee for spawning a dead character. As with the other fixed
        /// prices, the number and the display string are separate literals.
        /// </summary>
        private bool Resur_Price(out TextObject? text)
        {
            bool enough; int BASEPRICE = 200000;
            if (TaleWorlds.CampaignSystem.Hero.MainHero.Gold >= BASEPRICE)
            {
                enough = true;
            }
            else
            {
                enough = false;
            }
            text = new TextObject("{=mfywicsm85}{Price} Gold is required for this action.", null); text.SetTextVariable("Price", "200,000"); return enough;
        }


        /// <summary>
        /// Charges the fee only when needgold is true, which the confirm line sets from IsDead. It
        /// then calls the shared generator with the chosen index and resets target to the unused
        /// value 100.
        /// </summary>
        private void Resur_Operation(int number,bool needgold) ////리스폰 실행
        {  
            //골드 지출
            if (needgold == true)
            {
                // Gold was checked by Resur_Price before this consequence could run. Nothing here
                // checks it again.
                TaleWorlds.CampaignSystem.Hero.MainHero.ChangeHeroGold(-200000); 
                TextObject message = new TextObject("{=mfywicsm86}You paid {Price} Gold.", null); message.SetTextVariable("Price", "200,000");
                InformationManager.DisplayMessage(new InformationMessage(message.ToString()));
            }


            // The last argument is true here, while Merchant_Initialize passes false for its
            // one-time call with index 99.
            ZALVERO_Library.ZALVERO_Gen( number, false , true );
            target = 100;
        }




    }
}
