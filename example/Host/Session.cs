// The host example: it does the game's part and no more. It lays out a game folder with the module
// installed as users install it, loads the module from its SubModule.xml and calls its entry class
// as the game does, builds a small world, launches the session, and carries out typed commands, one
// per game action.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Xml.Linq;
using Helpers;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Actions;
using TaleWorlds.CampaignSystem.CampaignBehaviors;
using TaleWorlds.CampaignSystem.CharacterDevelopment;
using TaleWorlds.CampaignSystem.Encounters;
using TaleWorlds.CampaignSystem.MapEvents;
using TaleWorlds.CampaignSystem.Party;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;
using TaleWorlds.ModuleManager;
using TaleWorlds.MountAndBlade;
using TaleWorlds.ObjectSystem;

namespace WomenInCalradia.Host
{
    /// <summary>
    /// Settings read from the command line before Session starts.
    /// </summary>
    public sealed class SessionOptions
    {
        /// <summary>
        /// The game folder is rebuilt under the temporary directory unless --game gives another.
        /// </summary>
        public string GameFolder { get; set; } = Path.Combine(Path.GetTempPath(), "wic-game");
        public List<string> ExtraModules { get; } = new List<string>();
        /// <summary>
        /// When set, this file is copied in place of the module's own config.xml.
        /// </summary>
        public string ConfigFile { get; set; }

        /// <summary>Values saved from the options menu, as the menu would save them.</summary>
        public Dictionary<string, bool> MenuOptions { get; } = new Dictionary<string, bool>();
    }

    public sealed partial class Session
    {
        /// <summary>
        /// The module's folder name under Modules, and the last module in the active list.
        /// </summary>
        private const string ModuleId = "WomeninCalradia";

        private readonly SessionOptions _options;
        /// <summary>
        /// Filled by LoadModule in SubModule.xml order; Launch and Load call into these same
        /// instances.
        /// </summary>
        private readonly List<MBSubModuleBase> _subModules = new List<MBSubModuleBase>();
        /// <summary>
        /// Null until the first 'save'; Load refuses to run before then.
        /// </summary>
        private Dictionary<string, Dictionary<string, object>> _save;
        /// <summary>
        /// Days advanced by 'wait'; its multiples of seven trigger the weekly tick.
        /// </summary>
        private int _daysPassed;

        public Session(SessionOptions options) { _options = options; }

        /// <summary>
        /// Valid only after Prepare has set Campaign.Current.
        /// </summary>
        private static Campaign Game => Campaign.Current;

        public void Start()
        {
            Prepare();
            // A fresh start runs the new-game event, which a load skips.
            Launch(true);
        }

        /// <summary>Everything before the session: the game folder, the module, the game data and the world.</summary>
        internal void Prepare()
        {
            // Order matters here. The global registries and managers are replaced before any data
            // goes in, so a second Prepare in one process starts empty. The game's own objects are
            // registered before the module's XML loads. The campaign exists before BuildWorld,
            // which adds to it and looks up "grain".
            string module = LayOutGameFolder();
            BasePath.Name = _options.GameFolder;
            ActivateModules(_options.ExtraModules);
            MBObjectManager.Instance = new MBObjectManager();
            MBTextManager.Variables.Clear();
            InformationManager.Clear();
            Mission.Current = null;
            PlayerEncounter.Current = null;
            RegisterGameData();
            LoadModule(module);
            Campaign.Current = new Campaign(CampaignGameMode.Campaign);
            BuildWorld();
        }

        /// <summary>
        /// The active list is Native, SandBox, any extra modules, and this module last.
        /// </summary>
        private static void ActivateModules(IEnumerable<string> extraModules) => ModuleHelper.SetActiveModules(new[] { "Native", "SandBox" }.Concat(extraModules).Append(ModuleId));

        /// <summary>Modules/WomeninCalradia with its data and bin/Win64_Shipping_Client, as users install it.</summary>
        private string LayOutGameFolder()
        {
            // Copies come from the "module" folder beside the host's binaries. Overwrite is on, so
            // each run refreshes the game folder.
            string source = Path.Combine(AppContext.BaseDirectory, "module");
            string module = Path.Combine(_options.GameFolder, "Modules", ModuleId);
            string bin = Path.Combine(module, "bin", "Win64_Shipping_Client");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(Path.Combine(module, "ModuleData"));
            File.Copy(Path.Combine(source, "SubModule.xml"), Path.Combine(module, "SubModule.xml"), true);
            File.Copy(_options.ConfigFile ?? Path.Combine(source, "config.xml"), Path.Combine(module, "config.xml"), true);
            foreach (string data in Directory.GetFiles(Path.Combine(source, "ModuleData")))
            {
                File.Copy(data, Path.Combine(module, "ModuleData", Path.GetFileName(data)), true);
            }
            foreach (string dll in new[] { "WomenInCalradia.dll", "Women In Calradia MCM.dll" })
            {
                File.Copy(Path.Combine(AppContext.BaseDirectory, dll), Path.Combine(bin, dll), true);
            }
            // New menu values are merged into the saved file rather than replacing it. A saved
            // {"A":true} plus '--option B=false' becomes {"A":true,"B":false}.
            if (_options.MenuOptions.Count > 0)
            {
                // Where the options menu saves this module's settings (its FolderName and Id).
                string saved = Path.Combine(_options.GameFolder, "Configs", "ModSettings", "Global", "WomenInCalraida", "WomenInCalraida_MCM.json");
                Directory.CreateDirectory(Path.GetDirectoryName(saved));
                Dictionary<string, bool> values = File.Exists(saved) ? JsonSerializer.Deserialize<Dictionary<string, bool>>(File.ReadAllText(saved)) : new Dictionary<string, bool>();
                foreach (KeyValuePair<string, bool> option in _options.MenuOptions) values[option.Key] = option.Value;
                File.WriteAllText(saved, JsonSerializer.Serialize(values));
            }
            return module;
        }

        /// <summary>Reads SubModule.xml: the data files go to the object registry, each submodule class is created and loaded.</summary>
        private void LoadModule(string module)
        {
            XDocument subModuleXml = XDocument.Load(Path.Combine(module, "SubModule.xml"));
            // Each XmlNode's path is relative to the module folder, and every listed data file
            // goes into the object registry.
            foreach (XElement node in subModuleXml.Descendants("XmlNode"))
            {
                MBObjectManager.Instance.LoadXmlFile(Path.Combine(module, (string)node.Attribute("path")));
            }
            foreach (XElement subModule in subModuleXml.Descendants("SubModule"))
            {
                // Each submodule's DLL is loaded from the bin folder and its class found by name.
                // The true argument makes a wrong name throw instead of returning null.
                Assembly assembly = Assembly.LoadFrom(Path.Combine(module, "bin", "Win64_Shipping_Client", (string)subModule.Element("DLLName").Attribute("value")));
                MBSubModuleBase instance = (MBSubModuleBase)Activator.CreateInstance(assembly.GetType((string)subModule.Element("SubModuleClassType").Attribute("value"), true));
                instance.OnSubModuleLoad();
                _subModules.Add(instance);
            }
        }

        /// <summary>The game start: a starter with the stock behaviours, the modules' game start, then the session.</summary>
        internal void Launch(bool newGame)
        {
            // Four stock behaviours start the list. Each submodule's OnGameStart may add or remove
            // behaviours before the session starts with the final list.
            CampaignGameStarter starter = new CampaignGameStarter(new CampaignBehaviorBase[] { new CompanionsCampaignBehavior(), new CompanionGrievanceBehavior(), new PregnancyCampaignBehavior(), new CraftingCampaignBehavior() });
            foreach (MBSubModuleBase subModule in _subModules) subModule.OnGameStart(new TaleWorlds.Core.Game(), starter);
            Game.StartSession(starter.CampaignBehaviors);
            // On load, behaviours get their saved data before they register for events.
            if (!newGame) Game.LoadBehaviors(_save);
            foreach (CampaignBehaviorBase behavior in Game.Behaviors) behavior.RegisterEvents();
            // Events fire only after every behaviour has registered, so all of them hear the
            // launch.
            if (newGame) CampaignEvents.OnNewGameCreatedEvent.Invoke(starter);
            CampaignEvents.OnAfterSessionLaunchedEvent.Invoke(starter);
            Console.WriteLine("Campaign behaviours: " + string.Join(", ", Game.Behaviors.Select(b => b.GetType().Name)));
        }

        /// <summary>The game's own objects: cultures, ordinary wanderer templates, food and tournament prizes.</summary>
        private static void RegisterGameData()
        {
            MBObjectManager objects = MBObjectManager.Instance;
            // GetOrAdd returns an existing culture, so this works whether or not it was added
            // before.
            foreach (string culture in new[] { "empire", "vlandia", "sturgia", "battania", "khuzait", "aserai", "nord" }) objects.GetOrAddCulture(culture);
            (string Id, string Name, bool Female, float Age, string Culture)[] wanderers =
            {
                ("wanderer_sellsword", "Brandt the Sellsword", false, 28, "vlandia"),
                ("wanderer_healer", "Maren the Healer", true, 31, "empire"),
                ("wanderer_scout", "Tamas the Scout", false, 24, "khuzait"),
                ("wanderer_smith", "Oda the Smith", true, 35, "sturgia"),
            };
            foreach (var w in wanderers)
            {
                // These four wanderers have no "malfoycustom" prefix, so the weekly wanderer
                // spawner can pick them. Each body is built from its id.
                objects.Register(new CharacterObject { StringId = w.Id, NameText = new TextObject(w.Name), IsFemale = w.Female, Age = w.Age, Occupation = Occupation.Wanderer, Culture = objects.GetOrAddCulture(w.Culture), Body = new StaticBodyProperties(w.Id) });
            }
            (string Id, string Name, ItemObject.ItemTypeEnum Type, ItemObject.ItemTiers Tier, bool Food)[] items =
            {
                ("meat", "Meat", ItemObject.ItemTypeEnum.Goods, ItemObject.ItemTiers.Tier1, true),
                ("grain", "Grain", ItemObject.ItemTypeEnum.Goods, ItemObject.ItemTiers.Tier1, true),
                ("prize_sword", "Noble Sword", ItemObject.ItemTypeEnum.OneHandedWeapon, ItemObject.ItemTiers.Tier6, false),
                ("prize_axe", "Great Axe", ItemObject.ItemTypeEnum.TwoHandedWeapon, ItemObject.ItemTiers.Tier6, false),
                ("prize_spear", "Fine Spear", ItemObject.ItemTypeEnum.Polearm, ItemObject.ItemTiers.Tier5, false),
                ("prize_javelins", "Balanced Javelins", ItemObject.ItemTypeEnum.Thrown, ItemObject.ItemTiers.Tier4, false),
                ("prize_horse", "Warhorse", ItemObject.ItemTypeEnum.Horse, ItemObject.ItemTiers.Tier6, false),
                ("prize_helmet", "Gilded Helmet", ItemObject.ItemTypeEnum.HeadArmor, ItemObject.ItemTiers.Tier6, false),
                ("prize_armor", "Scale Armor", ItemObject.ItemTypeEnum.BodyArmor, ItemObject.ItemTiers.Tier4, false),
                ("prize_banner", "Silk Banner", ItemObject.ItemTypeEnum.Banner, ItemObject.ItemTiers.Tier3, false),
                ("prize_gloves", "Mail Gloves", ItemObject.ItemTypeEnum.HandArmor, ItemObject.ItemTiers.Tier2, false),
            };
            foreach (var i in items)
            {
                // Meat and grain are food; the other items are prizes for the 'tournament' and
                // 'give' commands.
                objects.Register(new ItemObject { StringId = i.Id, NameText = new TextObject(i.Name), ItemType = i.Type, Tier = i.Tier, IsFood = i.Food });
            }
        }

        /// <summary>Four towns with taverns, a castle, a village, a kingdom with two lords' clans, and the player.</summary>
        private static void BuildWorld()
        {
            // A local helper creates a settlement and adds it to the campaign's list.
            Settlement Add(string id, string name, Settlement.Kind kind)
            {
                Settlement settlement = new Settlement(id, new TextObject(name), kind);
                Game.Settlements.Add(settlement);
                return settlement;
            }
            Settlement ashford = Add("town_ashford", "Ashford", Settlement.Kind.Town);
            Settlement brightwater = Add("town_brightwater", "Brightwater", Settlement.Kind.Town);
            Settlement stonebridge = Add("town_stonebridge", "Stonebridge", Settlement.Kind.Town);
            Settlement redhaven = Add("town_redhaven", "Redhaven", Settlement.Kind.Town);
            Settlement greyhold = Add("castle_greyhold", "Greyhold", Settlement.Kind.Castle);
            Add("village_millbrook", "Millbrook", Settlement.Kind.Village);

            Clan rhagaeaClan = NewClan("clan_rhagaea", "Rhagaean", 4, redhaven);
            Clan iraClan = NewClan("clan_ira", "Iran", 3, stonebridge);
            Clan playerClan = NewClan("player_clan", "Player's", 1, ashford);
            // Lords are created before their clans get leaders, because SetLeader needs the hero
            // and the hero needs the clan.
            Hero rhagaea = NewHero("lord_1_14", "Rhagaea", true, 40, Occupation.Lord, rhagaeaClan, redhaven);
            Hero ira = NewHero("lord_1_37", "Ira", true, 30, Occupation.Lord, iraClan, stonebridge);
            rhagaeaClan.SetLeader(rhagaea);
            iraClan.SetLeader(ira);
            // The kingdom is created with Rhagaea, who already leads her clan.
            Kingdom kingdom = new Kingdom("kingdom_north", new TextObject("Northern Realm"), rhagaea);
            Game.Kingdoms.Add(kingdom);
            rhagaeaClan.Kingdom = kingdom;
            iraClan.Kingdom = kingdom;
            // Ashford is owned by the Rhagaean clan while being the player clan's home, so the
            // player starts with no fiefs.
            redhaven.OwnerClan = ashford.OwnerClan = greyhold.OwnerClan = rhagaeaClan;
            stonebridge.OwnerClan = brightwater.OwnerClan = iraClan;

            // The player stays in no settlement, so the party starts on the map.
            Hero player = NewHero("main_hero", "Aldric", false, 25, Occupation.Lord, playerClan, null);
            player.Gold = 5000;
            playerClan.SetLeader(player);
            Game.MainHero = player;
            Game.PlayerClan = playerClan;
            MobileParty party = new MobileParty(player, playerClan) { Troops = 20 };
            AddHeroToPartyAction.Apply(player, party);
            party.ItemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("grain"), 30);
            Game.Parties.Add(party);
            Game.MainParty = party;
        }

        private static Clan NewClan(string id, string name, int tier, Settlement home)
        {
            // Every clan gets the empire culture and a random banner, whatever its tier.
            Clan clan = new Clan(id, new TextObject(name)) { Tier = tier, Culture = MBObjectManager.Instance.GetOrAddCulture("empire"), Banner = Banner.CreateRandomClanBanner() };
            clan.SetInitialHomeSettlement(home);
            Game.Clans.Add(clan);
            return clan;
        }

        private static Hero NewHero(string id, string name, bool female, float age, Occupation occupation, Clan clan, Settlement staying)
        {
            // Culture is copied from the clan, so the clan must be set first.
            Hero hero = new Hero(id, new TextObject(name), female, null) { Clan = clan, Culture = clan.Culture, HasMet = true };
            hero.SetNewOccupation(occupation);
            hero.SetBirthDay(HeroHelper.GetRandomBirthDayForAge(age));
            hero.ChangeState(Hero.CharacterStates.Active);
            // Home is updated after the clan is set, so it can follow the clan's home settlement.
            hero.UpdateHomeSettlement();
            // Heroes go into the list in creation order, which is the numbering 'heroes' prints.
            Game.Heroes.Add(hero);
            if (staying != null) EnterSettlementAction.ApplyForCharacterOnly(hero, staying);
            return hero;
        }

        /// <summary>Carries out one typed command and returns what it printed.</summary>
        public string Run(string commandLine)
        {
            // Console.Out is swapped to capture the output and restored in finally, even if an
            // uncaught exception escapes Execute.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { Execute(commandLine); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        /// <summary>Carries out one typed command, printing to the console.</summary>
        public void Execute(string commandLine)
        {
            // Words are split on single spaces with empty ones dropped, so extra spaces are
            // ignored. A blank line does nothing.
            string[] words = commandLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            try
            {
                // During a conversation, only a number or 'pick' gets through.
                if (Game.ConversationManager.IsActive && !int.TryParse(words[0], out _) && words[0] != "pick")
                {
                    throw new InvalidOperationException("Finish the conversation first: pick a numbered line.");
                }
                // While a popup is pending, only 'answer' gets through. The conversation check
                // runs first, so it wins when both are active.
                if (InformationManager.PendingInquiry != null && words[0] != "answer")
                {
                    throw new InvalidOperationException("Answer the popup first: answer 1 or answer 2.");
                }
                // A bare number is a shortcut for 'pick'.
                if (int.TryParse(words[0], out int number))
                {
                    Pick(number);
                    return;
                }
                if (!Commands.TryGetValue(words[0], out Command command))
                {
                    throw new InvalidOperationException($"Unknown command '{words[0]}'. Type 'help'.");
                }
                // The action receives the words after the command word, e.g. 'talk Ira' passes
                // ["Ira"].
                command.Action(this, words.Skip(1).ToArray());
            }
            catch (Exception e) when (e is InvalidOperationException || e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                // Only these four exception types print as errors. Missing arguments show up as
                // IndexOutOfRangeException and bad numbers as FormatException; any other exception
                // type propagates to the caller.
                Console.WriteLine("error: " + e.Message);
            }
        }

        private void Pick(int number)
        {
            if (!Game.ConversationManager.IsActive) throw new InvalidOperationException("There is no conversation.");
            // The number is passed on as typed; ConversationManager decides what it selects.
            Game.ConversationManager.Choose(number);
        }
    }
}
