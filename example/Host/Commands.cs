// The host example's typed commands, one per game action. Heroes are named by their number in
// 'heroes', their id or their name; settlements by id or name.
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.CharacterDevelopment;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.MountAndBlade;
using TaleWorlds.ObjectSystem;

namespace WomenInCalradia.Host
{
    public sealed partial class Session
    {
        /// <summary>
        /// One entry of the command table. Usage doubles as the lookup key, because its first word
        /// becomes the key in Commands. The action receives the session and the typed words after
        /// the command word. A null action marks an entry that 'help' lists but that is never
        /// dispatched by its own key.
        /// </summary>
        private sealed class Command
        {
            internal Command(string usage, string help, Action<Session, string[]> action) { Usage = usage; Help = help; Action = action; }

            internal string Usage { get; }
            internal string Help { get; }
            internal Action<Session, string[]> Action { get; }
        }

        /// <summary>
        /// Help prints these entries in this order. The 'set …' entries after 'set gold' have null
        /// actions, because every 'set' line reaches the one Set method through the 'set gold'
        /// entry. They are here only so that help shows each variant. 'quit' has no action because
        /// Program's reading loop stops on it before Execute is called.
        /// </summary>
        private static readonly Command[] CommandList =
        {
            new Command("help", "lists the commands", (s, a) => s.Help()),
            new Command("heroes", "lists every hero: where, relation, hit points, body, hair, spouse, pregnancy, and the module's progress", (s, a) => s.ListHeroes()),
            new Command("status", "shows the date, the player, clan, party, items, skills, stamina and the merchant's counters", (s, a) => s.Status()),
            new Command("enter <settlement>", "the player's party enters a settlement", (s, a) => s.Enter(a)),
            new Command("leave", "the player's party leaves its settlement", (s, a) => s.Leave()),
            new Command("scene", "starts a scene (mission) in the current settlement", (s, a) => s.Scene()),
            new Command("endscene", "ends the scene", (s, a) => s.EndScene()),
            new Command("talk <hero>", "starts a conversation with a hero", (s, a) => s.Talk(a)),
            new Command("pick <n>", "picks line n of the conversation (a bare number does the same)", (s, a) => s.Pick(int.Parse(a[0]))),
            new Command("answer <1|2>", "answers the popup with its first or second button", (s, a) => s.Answer(a)),
            new Command("wait <days>", "the party waits that many days (daily and weekly ticks); a popup stops the wait", (s, a) => s.Wait(a)),
            new Command("hire <hero>", "hires a hero as a companion of the player's clan", (s, a) => s.Hire(a)),
            new Command("marry <hero> [and <hero>]", "the player marries a hero (or two heroes marry each other)", (s, a) => s.Marry(a)),
            new Command("kill <hero>", "a hero is killed", (s, a) => KillCharacterAction.ApplyByMurder(s.FindHero(a, 0))),
            new Command("tournament <item>", "the player wins the tournament of the current town, with that prize", (s, a) => s.Tournament(a)),
            new Command("hideout", "the player wins a hideout fight", (s, a) => s.Hideout()),
            new Command("caravan <hero>", "the player's clan creates a caravan led by a hero", (s, a) => s.NewParty(a, true)),
            new Command("lordparty <hero>", "the player's clan creates a party led by a hero", (s, a) => s.NewParty(a, false)),
            new Command("army <hero>", "the player's party forms an army with the party that a hero leads", (s, a) => s.FormArmy(a)),
            new Command("kingdom <name>", "the player's clan founds a kingdom", (s, a) => Console.WriteLine($"{CreateKingdomAction.Apply(Clan.PlayerClan, new TextObject(string.Join(" ", a))).Name} is founded.")),
            new Command("desert", "the player deserts a battle", (s, a) => s.Desert()),
            new Command("switch <hero>", "the player goes on as another hero", (s, a) => s.Switch(a)),
            new Command("give <item> <n>", "adds n of an item to the party (a negative n removes)", (s, a) => s.Give(a)),
            new Command("set gold <n>", "sets the player's gold", (s, a) => s.Set(a)),
            new Command("set skill <skill> <n> [hero]", "sets a skill of the player (or of a hero)", null),
            new Command("set hp <n> [hero]", "sets the hit points of the player (or of a hero)", null),
            new Command("set relation <n> <hero>", "sets the player's relation with a hero", null),
            new Command("set perk <perk> on|off", "gives or takes a perk of the player (Virile, InBloom)", null),
            new Command("set trait <trait> <level>", "sets a trait of the player (Mercy, Valor, Honor, Generosity, Calculating)", null),
            new Command("set tier <n>", "sets the player's clan tier", null),
            new Command("set fief <settlement>", "gives a town or castle to the player's clan", null),
            new Command("set scout <hero>", "makes a hero the scout of the player's party", null),
            new Command("set engineer <hero>", "makes a hero the engineer of the player's party", null),
            new Command("set stamina <n>", "sets the player's crafting stamina", null),
            new Command("set siege <settlement> on|off", "puts a settlement under siege, or lifts it", null),
            new Command("set war <kingdom|clan> on|off", "the player's side goes to war with a kingdom or clan, or makes peace", null),
            new Command("set governor <settlement> <hero>", "makes a hero the governor of a town", null),
            new Command("save", "saves the campaign (each behaviour's SyncData)", (s, a) => s.Save()),
            new Command("load [module]...", "loads the save: the game starts again (with these extra modules active instead, if given) and the behaviours read their saved data", (s, a) => s.Load(a)),
            new Command("quit", "stops the host", null),
        };

        /// <summary>
        /// Maps each command word to its entry, skipping null actions. ToDictionary throws on a
        /// duplicate key when the type initializes. So if a second 'set …' entry got an action, the
        /// whole class would fail to load instead of merely shadowing the first.
        /// </summary>
        private static readonly Dictionary<string, Command> Commands = CommandList.Where(c => c.Action != null).ToDictionary(c => c.Usage.Split(' ')[0]);

        /// <summary>
        /// string.Join over an empty sequence yields "", which would leave a bare label. Status
        /// prints "-" instead.
        /// </summary>
        private static string OrDash(string text) => text.Length == 0 ? "-" : text;

        private void Help()
        {
            // Pads the usage to 34 characters, left-aligned, so the help texts line up in one
            // column.
            foreach (Command command in CommandList) Console.WriteLine($"  {command.Usage,-34} {command.Help}");
        }

        /// <summary>
        /// Rejoins the words from index 'from' with single spaces, so a multi-word name split apart
        /// by Execute is whole again. A hero is looked up first by number, 1-based and matching the
        /// numbering 'heroes' prints, then by exact StringId, then by name ignoring case. For
        /// example, "2" gives heroes[1]. "0", or a number past the end, falls through to the id and
        /// name checks.
        /// </summary>
        private Hero FindHero(string[] args, int from)
        {
            string name = string.Join(" ", args.Skip(from));
            List<Hero> heroes = Game.Heroes;
            // OrderBy is stable. So when several heroes share a name, the living ones come first,
            // and ties keep list order; 'talk' or 'hire' by name picks a living hero over a dead
            // one.
            Hero hero = int.TryParse(name, out int number) && number >= 1 && number <= heroes.Count ? heroes[number - 1]
                : heroes.FirstOrDefault(h => h.StringId == name)
                ?? heroes.Where(h => h.Name.ToString().Equals(name, StringComparison.OrdinalIgnoreCase)).OrderBy(h => h.IsAlive ? 0 : 1).FirstOrDefault();
            // The ArgumentException is one of the types that Execute catches, so an unknown hero
            // prints as an error line and the host keeps running.
            return hero ?? throw new ArgumentException($"No hero '{name}'.");
        }

        private static Settlement FindSettlement(string name)
        {
            // Takes the first settlement whose id matches exactly or whose name matches ignoring
            // case.
            return Settlement.All.FirstOrDefault(s => s.StringId == name || s.Name.ToString().Equals(name, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException($"No settlement '{name}'.");
        }

        private static T FindObject<T>(string id) where T : MBObjectBase
        {
            // Looks the id up in the object registry that RegisterGameData and the module's XML
            // files filled; an unknown id becomes a caught ArgumentException.
            return MBObjectManager.Instance.GetObject<T>(id) ?? throw new ArgumentException($"No {typeof(T).Name} '{id}'.");
        }

        /// <summary>
        /// Reads a behaviour's current data by running the same SyncData snapshot that 'save'
        /// stores. The key is the behaviour's full type name, e.g. "Women_In_Calradia.ZALVERO_WIC".
        /// An absent behaviour yields an empty dictionary, so every TryGetValue on the result just
        /// fails.
        /// </summary>
        private static Dictionary<string, object> Progress(string behavior)
        {
            return Game.SaveBehaviors().TryGetValue("Women_In_Calradia." + behavior, out Dictionary<string, object> values) ? values : new Dictionary<string, object>();
        }

        private void ListHeroes()
        {
            // Both snapshots are taken once, before the loop, instead of once per hero.
            Dictionary<string, object> wic = Progress("ZALVERO_WIC");
            Dictionary<string, object> mic = Progress("ZALVERO_MIC");
            for (int i = 0; i < Game.Heroes.Count; i++)
            {
                Hero hero = Game.Heroes[i];
                // A hero is dead, or in a party (at a settlement or on the map), or in a
                // settlement, or nowhere. For a settlement the location id is added; when the hero
                // has no location there, the ?. yields null and the parentheses print empty.
                string where = !hero.IsAlive ? "dead"
                    : hero.PartyBelongedTo != null ? $"in the party of {hero.PartyBelongedTo.LeaderHero.Name}" + (hero.CurrentSettlement != null ? $" at {hero.CurrentSettlement.Name}" : " on the map")
                    : hero.CurrentSettlement != null ? $"in {hero.CurrentSettlement.Name} ({hero.CurrentSettlement.LocationComplex.GetLocationOfCharacter(hero)?.StringId})" : "nowhere";
                // The i + 1 printed here is the number that FindHero accepts. The template's id is
                // shown when there is one, otherwise the hero's own id.
                string line = $"{i + 1,3}. {hero.Name} [{hero.Template?.StringId ?? hero.StringId}] {(hero.IsFemale ? "F" : "M")} {(int)hero.Age}y {hero.Occupation}, clan {hero.Clan?.Name.ToString() ?? "-"}{(hero.CompanionOf != null ? " (companion)" : "")}, {where}";
                // The relation is skipped for the player, who has none with themself.
                if (hero != Hero.MainHero) line += $", relation {Hero.MainHero.GetRelation(hero)}";
                line += $", hp {hero.HitPoints}/{hero.MaxHitPoints}";
                // Body and hair are printed only when set: a non-null key, and a hair value other
                // than the default.
                if (hero.StaticBodyProperties.Key != null) line += $", body {hero.StaticBodyProperties}";
                if (hero.Hair != default) line += $", hair {hero.Hair.Hair}/{hero.Hair.Beard}/{hero.Hair.Tattoo}";
                if (hero.Spouse != null) line += $", spouse {hero.Spouse.Name}";
                // The father comes from PregnancyCampaignBehavior. "-" stands in when that
                // behaviour is not running or it knows no father.
                if (hero.IsPregnant) line += $", pregnant by {Game.GetCampaignBehavior<PregnancyCampaignBehavior>()?.FatherOfChildOf(hero)?.Name.ToString() ?? "-"}";
                if (hero.Mother != null) line += $", child of {hero.Mother.Name}";
                // Module progress is printed only for heroes that are both in ZALVERO_WIC's saved
                // "heroes" list and made from a "malfoycustom_" template.
                if (wic.TryGetValue("heroes", out object tracked) && ((List<Hero>)tracked).Contains(hero) && hero.Template.StringId.StartsWith("malfoycustom_"))
                {
                    // The template id's suffix is the slot in the parallel "stage" and
                    // "punishment" arrays. For example, "malfoycustom_3" reads stage[3] and
                    // punishment[3].
                    int slot = int.Parse(hero.Template.StringId.Substring("malfoycustom_".Length));
                    line += $", stage {((short[])wic["stage"])[slot]}, punishment {((short[])wic["punishment"])[slot]}";
                }
                // Marks heroes that appear in ZALVERO_MIC's saved "heroes" list.
                if (mic.TryGetValue("heroes", out object companions) && ((List<Hero>)companions).Contains(hero)) line += ", tracked companion";
                Console.WriteLine(line);
            }
        }

        private void Status()
        {
            Hero player = Hero.MainHero;
            MobileParty party = MobileParty.MainParty;
            CraftingCampaignBehavior crafting = Game.GetCampaignBehavior<CraftingCampaignBehavior>();
            // _daysPassed counts only days advanced by 'wait', so it can differ from the calendar
            // date's own count.
            Console.WriteLine($"Date: {CampaignTime.Now} ({_daysPassed} days passed)");
            Console.WriteLine($"{player.Name}, {(int)player.Age}y, gold {player.Gold}, hp {player.HitPoints}/{player.MaxHitPoints}, {(party.CurrentSettlement != null ? "in " + party.CurrentSettlement.Name : "on the map")}{(Mission.Current != null ? " (in a scene)" : "")}");
            Console.WriteLine($"Clan {player.Clan.Name}, tier {player.Clan.Tier}, fiefs: {OrDash(string.Join(", ", player.Clan.Fiefs.Select(t => t.Settlement.Name)))}, kingdom: {player.Clan.Kingdom?.Name.ToString() ?? "-"}, spouse: {player.Spouse?.Name.ToString() ?? "-"}");
            // Prints the effective scout and engineer, so the party shows a name even when none
            // was set with 'set scout' or 'set engineer'.
            Console.WriteLine($"Party: {string.Join(", ", party.MemberHeroes.Select(h => h.Name))}, troops {party.Troops}, scout {party.EffectiveScout.Name}, engineer {party.EffectiveEngineer.Name}, food for {party.GetNumDaysForFoodToLast()} days{(party.Army != null ? ", in an army" : "")}");
            Console.WriteLine($"Items: {OrDash(string.Join(", ", party.ItemRoster.Select(e => $"{e.EquipmentElement.Item.Name} ({e.EquipmentElement.Item.StringId}) x{e.Amount}")))}");
            // Lists only skills and traits whose value is non-zero, and only perks the player
            // holds.
            Console.WriteLine($"Skills: {OrDash(string.Join(", ", DefaultSkills.All.Where(k => player.GetSkillValue(k) != 0).Select(k => $"{k.Name} {player.GetSkillValue(k)}")))}; perks: {OrDash(string.Join(", ", DefaultPerks.All.Where(player.GetPerkValue).Select(p => p.Name)))}; traits: {OrDash(string.Join(", ", DefaultTraits.All.Where(t => player.GetTraitLevel(t) != 0).Select(t => $"{t.Name} {player.GetTraitLevel(t)}")))}");
            Console.WriteLine($"Crafting stamina: {crafting.GetHeroCraftingStamina(player)}/{crafting.GetMaxHeroCraftingStamina(player)}");
            // The merchant's saved "ChangGGo" value is an int array. Its first four entries are
            // printed under the labels shown, next to the saved "buycount".
            Dictionary<string, object> merchant = Progress("ZALVERO_Merchant");
            if (merchant.TryGetValue("ChangGGo", out object counters))
            {
                int[] c = (int[])counters;
                Console.WriteLine($"Merchant: potions {c[0]} suspicious, {c[1]} normal, {c[2]} proven; hot butter {c[3]}; potions bought {merchant["buycount"]}");
            }
        }

        private void Enter(string[] args)
        {
            // A party already in a settlement leaves it first, which also ends any running scene
            // there, before entering the new one.
            if (MobileParty.MainParty.CurrentSettlement != null) Leave();
            // The settlement name may span several words because all the arguments are joined.
            Settlement settlement = FindSettlement(string.Join(" ", args));
            EnterSettlementAction.ApplyForParty(MobileParty.MainParty, settlement);
            Console.WriteLine($"Entered {settlement.Name}.");
        }

        private void Leave()
        {
            // Leaving is refused on the map. The name is kept beforehand so it can still be
            // printed after the leave action.
            Settlement settlement = MobileParty.MainParty.CurrentSettlement ?? throw new InvalidOperationException("The party is on the map.");
            // A scene is built for the settlement the party is in, so it is ended before the party
            // leaves.
            Mission.Current?.EndMission();
            LeaveSettlementAction.ApplyForParty(MobileParty.MainParty);
            Console.WriteLine($"Left {settlement.Name}.");
        }

        private void Scene()
        {
            // Only one scene runs at a time; 'endscene' or 'leave' must end the current one first.
            if (Mission.Current != null) throw new InvalidOperationException("A scene is running.");
            Settlement settlement = MobileParty.MainParty.CurrentSettlement ?? throw new InvalidOperationException("Enter a settlement first.");
            Mission.Current = new Mission(settlement);
            // Lists the agents that the new mission placed, by the names of their heroes.
            Console.WriteLine($"-- scene in {settlement.Name}: {string.Join(", ", Mission.Current.Agents.Select(a => a.Hero.Name))} --");
        }

        /// <summary>
        /// Fails with a caught error when no scene is running.
        /// </summary>
        private void EndScene() => (Mission.Current ?? throw new InvalidOperationException("No scene is running.")).EndMission();

        private void Talk(string[] args)
        {
            Hero hero = FindHero(args, 0);
            // Dead heroes and the player cannot be talked to. From here on, Execute accepts only
            // numbers or 'pick' until the conversation ends.
            if (!hero.IsAlive || hero == Hero.MainHero) throw new InvalidOperationException($"{hero.Name} cannot talk.");
            Game.ConversationManager.Start(hero);
        }

        private void Answer(string[] args)
        {
            // Only a pending popup can be answered; Execute refuses every other command while one
            // is pending.
            if (InformationManager.PendingInquiry == null) throw new InvalidOperationException("There is no popup.");
            // Only "1" selects the first button. Any other word, such as "2" or "x", selects the
            // second.
            InformationManager.AnswerInquiry(args[0] == "1");
        }

        /// <summary>Day by day: the daily tick, and the weekly tick every seventh day.</summary>
        private void Wait(string[] args)
        {
            // The waiting flag is set for the whole loop and cleared in finally, so a tick that
            // throws still leaves the party not waiting.
            int days = int.Parse(args[0]);
            Game.IsMainPartyWaiting = true;
            try
            {
                // Before each day the loop checks for a popup or a conversation. One opened by a
                // tick stops the wait early, and the rest of the days are not run.
                for (int day = 0; day < days && InformationManager.PendingInquiry == null && !Game.ConversationManager.IsActive; day++)
                {
                    // The day counters advance before the daily tick, so listeners see the new
                    // day.
                    Game.CurrentDays += 1;
                    _daysPassed++;
                    CampaignEvents.DailyTickEvent.Invoke();
                    // The weekly tick uses the running total, not the days of this call. After 5
                    // days, 'wait 3' runs days 6, 7 and 8, and the weekly tick fires on day 7.
                    if (_daysPassed % 7 == 0) CampaignEvents.WeeklyTickEvent.Invoke();
                }
            }
            finally { Game.IsMainPartyWaiting = false; }
            Console.WriteLine($"Now {CampaignTime.Now} ({_daysPassed} days passed).");
        }

        private void Hire(string[] args)
        {
            Hero hero = FindHero(args, 0);
            // Only clanless heroes can be hired; a clan member, the player included, is refused.
            if (hero.Clan != null) throw new InvalidOperationException($"{hero.Name} already belongs to a clan.");
            AddCompanionAction.Apply(Clan.PlayerClan, hero);
            Console.WriteLine($"{hero.Name} joins the party.");
        }

        private void Tournament(string[] args)
        {
            Settlement town = MobileParty.MainParty.CurrentSettlement;
            // Only allowed while the party stands in a town; on the map or in a castle or village
            // it fails.
            if (town == null || !town.IsTown) throw new InvalidOperationException("Tournaments are held in towns.");
            ItemObject prize = FindObject<ItemObject>(args[0]);
            // The prize is in the party's roster before TournamentFinished fires, so listeners
            // already see it there.
            MobileParty.MainParty.ItemRoster.AddToCounts(prize, 1);
            // The participants are every living hero whose current settlement is this town.
            MBReadOnlyList<CharacterObject> participants = new MBReadOnlyList<CharacterObject>(Game.Heroes.Where(h => h.IsAlive && h.CurrentSettlement == town).Select(h => h.CharacterObject));
            Console.WriteLine($"{Hero.MainHero.Name} wins the tournament of {town.Name} and the prize {prize.Name}.");
            CampaignEvents.TournamentFinished.Invoke(Hero.MainHero.CharacterObject, participants, town.Town, prize);
        }

        private void Hideout()
        {
            Console.WriteLine("The hideout is cleared.");
            // No fight is simulated. The event alone reports a won hideout, with the attacker side
            // as the winner and a fresh map event.
            CampaignEvents.OnHideoutBattleCompletedEvent.Invoke(BattleSideEnum.Attacker, new HideoutEventComponent(new MapEvent(BattleSideEnum.Attacker)));
        }

        private void Marry(string[] args)
        {
            // Without "and", the player marries the hero. With it, the words before "and" name one
            // hero and the words after name the other. For example, "marry Ira and Rhagaea" has
            // "and" at index 1, so args[0..1) gives Ira and args[2..] gives Rhagaea. A name
            // containing the word "and" is split there.
            int and = Array.IndexOf(args, "and");
            if (and < 0) MarriageAction.Apply(Hero.MainHero, FindHero(args, 0));
            else MarriageAction.Apply(FindHero(args.Take(and).ToArray(), 0), FindHero(args, and + 1));
        }

        private void NewParty(string[] args, bool isCaravan)
        {
            // The party belongs to the player's clan whether a caravan or a lord's party; the flag
            // picks which.
            MobileParty party = MobilePartyCreator.Create(Clan.PlayerClan, FindHero(args, 0), isCaravan);
            Console.WriteLine($"{party.LeaderHero.Name} leads a new {(isCaravan ? "caravan" : "party")} of the {Clan.PlayerClan.Name} clan.");
        }

        private void Switch(string[] args)
        {
            // Hero.MainHero is read after the change, so it names the hero now played.
            ChangePlayerCharacterAction.Apply(FindHero(args, 0));
            Console.WriteLine($"You now play as {Hero.MainHero.Name}.");
        }

        private void FormArmy(string[] args)
        {
            // The other party is the one the hero belongs to. It must exist and differ from the
            // player's own party.
            MobileParty other = FindHero(args, 0).PartyBelongedTo;
            if (other == null || other == MobileParty.MainParty) throw new InvalidOperationException("That hero leads no other party.");
            Army army = new Army(MobileParty.MainParty);
            army.Parties.Add(other);
            // The army is created around the player's party, the other party is added, and both
            // parties are pointed at it.
            MobileParty.MainParty.Army = other.Army = army;
            Console.WriteLine("The army is formed.");
        }

        private void Desert()
        {
            // Troops fall by 5 but never below zero, e.g. 3 troops become 0. The event is passed 5
            // either way.
            MobileParty.MainParty.Troops = Math.Max(0, MobileParty.MainParty.Troops - 5);
            Console.WriteLine("The party flees the battle and leaves 5 troops behind.");
            CampaignEvents.PlayerDesertedBattleEvent.Invoke(5);
        }

        private void Give(string[] args)
        {
            // A negative count takes items away, e.g. 'give grain -10'. A missing or non-numeric
            // count is caught as an error.
            MobileParty.MainParty.ItemRoster.AddToCounts(FindObject<ItemObject>(args[0]), int.Parse(args[1]));
        }

        private void Set(string[] args)
        {
            Hero player = Hero.MainHero;
            // args[0] chooses the setting; each case parses its own positions. Lookups with First
            // throw InvalidOperationException when nothing matches, which Execute prints as an
            // error.
            switch (args[0])
            {
                case "gold": player.Gold = int.Parse(args[1]); break;
                // An optional hero follows the number, e.g. 'set skill charm 50 Ira' gives
                // ["skill","charm","50","Ira"], with the hero read from index 3. The skill is
                // matched by StringId, ignoring case.
                case "skill": (args.Length > 3 ? FindHero(args, 3) : player).SetSkillValue(DefaultSkills.All.First(k => k.StringId.Equals(args[1], StringComparison.OrdinalIgnoreCase)), int.Parse(args[2])); break;
                // Here the optional hero starts at index 2, right after the number.
                case "hp": (args.Length > 2 ? FindHero(args, 2) : player).HitPoints = int.Parse(args[1]); break;
                case "relation": player.SetPersonalRelation(FindHero(args, 2), int.Parse(args[1])); break;
                // Perks are matched by display name with the spaces removed, ignoring case, so "In
                // Bloom" is typed as InBloom. Any word other than "on" takes the perk away.
                case "perk": player.SetPerkValue(DefaultPerks.All.First(p => p.Name.ToString().Replace(" ", "").Equals(args[1], StringComparison.OrdinalIgnoreCase)), args[2] == "on"); break;
                case "trait": player.SetTraitLevel(DefaultTraits.All.First(t => t.StringId.Equals(args[1], StringComparison.OrdinalIgnoreCase)), int.Parse(args[2])); break;
                case "tier": player.Clan.Tier = int.Parse(args[1]); break;
                // The settlement is read from args[1] only, so here (and for 'siege' and
                // 'governor') it must be a one-word name or id.
                case "fief": FindSettlement(args[1]).OwnerClan = player.Clan; break;
                case "scout": MobileParty.MainParty.Scout = FindHero(args, 1); break;
                case "engineer": MobileParty.MainParty.Engineer = FindHero(args, 1); break;
                case "stamina": Game.GetCampaignBehavior<CraftingCampaignBehavior>().SetHeroCraftingStamina(player, int.Parse(args[1])); break;
                case "siege": FindSettlement(args[1]).IsUnderSiege = args[2] == "on"; break;
                case "war":
                    // The name is every word between "war" and the final on/off word. For example,
                    // 'set war Northern Realm on' gives "Northern Realm".
                    string name = string.Join(" ", args.Skip(1).SkipLast(1));
                    // Kingdoms are searched before clans, so a name shared by both selects the
                    // kingdom.
                    IFaction other = (IFaction)Game.Kingdoms.FirstOrDefault(k => k.StringId == name || k.Name.ToString().Equals(name, StringComparison.OrdinalIgnoreCase))
                        ?? Game.Clans.FirstOrDefault(c => c.StringId == name || c.Name.ToString().Equals(name, StringComparison.OrdinalIgnoreCase))
                        ?? throw new ArgumentException($"No kingdom or clan '{name}'.");
                    // For a clan, its map faction is used, so war is set between the two sides'
                    // map factions rather than with the clan itself.
                    var pair = Campaign.Pair(player.Clan.MapFaction, other is Clan clan ? clan.MapFaction : other);
                    // Any last word other than "on" removes the pair, making peace.
                    if (args[^1] == "on") Game.Wars.Add(pair); else Game.Wars.Remove(pair);
                    break;
                // args[1] names the town; the hero's name is joined from index 2 onward.
                case "governor": FindHero(args, 2).GovernorOf = FindSettlement(args[1]).Town; break;
                default: throw new ArgumentException($"Nothing to set called '{args[0]}'.");
            }
            // Printed only when the case finished without throwing.
            Console.WriteLine("Done.");
        }

        private void Save()
        {
            // The snapshot stays in memory only, and each save replaces the one before.
            _save = Game.SaveBehaviors();
            Console.WriteLine("Saved.");
        }

        private void Load(string[] modules)
        {
            // Loading needs an earlier 'save' in this run.
            if (_save == null) throw new InvalidOperationException("Nothing is saved.");
            if (modules.Length > 0)
            {
                // The game is restarted with other modules: they are active and the modules load again.
                ActivateModules(modules);
                // OnSubModuleLoad runs again on the submodule instances already created from
                // SubModule.xml.
                foreach (MBSubModuleBase subModule in _subModules) subModule.OnSubModuleLoad();
            }
            // The scene is dropped, and the session relaunches on the world Prepare built, with
            // each behaviour reading its part of _save.
            Mission.Current = null;
            Launch(false);
            Console.WriteLine("Loaded.");
        }
    }
}
