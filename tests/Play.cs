using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Conversation;
using TaleWorlds.CampaignSystem.Settlements;
using TaleWorlds.Library;
using Women_In_Calradia;
using WomenInCalradia.Host;
using Xunit;

namespace WomenInCalradia.Tests
{
    /// <summary>A host session in its own game folder, driven by typed commands as a person drives it.</summary>
    internal sealed class Play : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory("wic-play-").FullName;

        private Play(string config, string[] modules, Action<Play> beforeLaunch)
        {
            SessionOptions options = new SessionOptions { GameFolder = _folder };
            options.ExtraModules.AddRange(modules ?? Array.Empty<string>());
            if (config != null)
            {
                options.ConfigFile = Path.Combine(_folder, "my-config.xml");
                File.WriteAllText(options.ConfigFile, config);
            }
            Session = new Session(options);
            Session.Prepare();
            beforeLaunch?.Invoke(this);
            StartOutput = Capture(() => Session.Launch(true));
        }

        internal Session Session { get; }
        internal string StartOutput { get; }

        internal static Play Start(string config = null, string[] modules = null, Action<Play> beforeLaunch = null) => new Play(config, modules, beforeLaunch);

        internal static string Config(bool noAging = true, bool interactions = true, bool merchant = true, bool male = true) =>
            $"<WIC><No_Aging_Mode>{Bool(noAging)}</No_Aging_Mode><Additional_Interactions>{Bool(interactions)}</Additional_Interactions><Merchant>{Bool(merchant)}</Merchant><Male_Companions>{Bool(male)}</Male_Companions></WIC>";

        private static string Bool(bool value) => value ? "true" : "false";

        internal static string Capture(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { action(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        /// <summary>All that the session printed since it started.</summary>
        internal string Log { get; private set; } = "";

        /// <summary>Runs commands; a command the host refuses fails the test.</summary>
        internal string Do(params string[] commands)
        {
            string output = string.Concat(commands.Select(Session.Run));
            Log += output;
            Assert.DoesNotContain("error:", output);
            return output;
        }

        /// <summary>Waits that many days, putting off every visit request that comes up.</summary>
        internal void WaitThrough(int days)
        {
            for (int end = Days() + days; Days() < end;)
            {
                Do("wait " + (end - Days()));
                if (InformationManager.PendingInquiry != null) Do("answer 2");
            }
        }

        /// <summary>Waits week by week until a visit request comes up, and returns what was printed.</summary>
        internal string AwaitVisit(int weeks = 60)
        {
            string output = "";
            for (int week = 0; week < weeks && InformationManager.PendingInquiry == null; week++) output += Do("wait 7");
            Assert.NotNull(InformationManager.PendingInquiry);
            return output;
        }

        private static int Days() => (int)(Campaign.Current.CurrentDays - Campaign.StartYear * CampaignTime.DaysInYear);

        /// <summary>Picks the conversation option that starts with this text.</summary>
        internal string Say(string option)
        {
            List<ConversationOption> options = Campaign.Current.ConversationManager.Options;
            int index = options.FindIndex(o => o.Text.StartsWith(option) && o.GreyedReason == null);
            Assert.True(index >= 0, $"No option '{option}' among: {string.Join(" | ", options.Select(o => o.Text))}");
            return Do((index + 1).ToString());
        }

        /// <summary>Goes to the heroine's town and hires her.</summary>
        internal Hero Recruit(string name)
        {
            Hero hero = Hero(name);
            Do("enter " + hero.CurrentSettlement.StringId, "hire " + hero.StringId);
            return hero;
        }

        /// <summary>
        /// Hires the heroine, makes her like the player (relation 100, the player's charm 300) so that
        /// she confesses, and accepts: she is at stage 1.
        /// </summary>
        internal Hero Partner(string name)
        {
            Hero heroine = Recruit(name);
            Do($"set relation 100 {name}", "set skill Charm 300");
            Hub(name);
            Say("I feel the same way.");
            Say("Maybe we can meet again later.");
            return heroine;
        }

        /// <summary>Courts a heroine while the player has another partner, with a score that wins her anyway.</summary>
        internal void CourtAnother(string name)
        {
            Hub(name);
            Say("I want to become a little closer to you.");
            Say("It doesn't matter.");
            Say("Maybe we can meet again later.");
        }

        /// <summary>Talks to the merchant, getting past his first greeting.</summary>
        internal string Shop()
        {
            string output = Do("talk Suspicious Peddler");
            return OptionTexts.Contains("Who are you? What do you do?") ? output + Say("Who are you?") : output;
        }

        internal void LeaveShop()
        {
            string back = OptionTexts.FirstOrDefault(o => o == "Go Back" || o == "It's ridiculously expensive!");
            if (back != null) Say(back);
            Say("That's all for today.");
        }

        /// <summary>Has the merchant call the hero forth, paying what he asks.</summary>
        internal void Summon(string name)
        {
            Shop();
            Say("Hero Spawn");
            Say(name);
            Say("Please do that.");
            LeaveShop();
        }

        internal static string GreyedReason(string option) => Campaign.Current.ConversationManager.Options.First(o => o.Text.StartsWith(option)).GreyedReason;

        /// <summary>Talks to the hero and opens the module's topics.</summary>
        internal string Hub(string name) => Do("talk " + Hero(name).StringId) + Say("There is something to talk about.");

        /// <summary>A heroine's stage, punishment or other per-heroine value that ZALVERO_WIC saves.</summary>
        internal static int Wic(string key, string heroine) => Convert.ToInt32(((Array)Campaign.Current.SaveBehaviors()["Women_In_Calradia.ZALVERO_WIC"][key]).GetValue(int.Parse(Hero(heroine).Template.StringId.Split('_')[1])));

        internal IEnumerable<string> OptionTexts => Campaign.Current.ConversationManager.Options.Select(o => o.Text);

        internal static Hero Hero(string name) => Campaign.Current.Heroes.Where(h => h.Name.ToString() == name).OrderBy(h => h.IsAlive ? 0 : 1).First();

        internal static Settlement Place(string name) => Settlement.All.First(s => s.Name.ToString() == name);

        /// <summary>A value that a behaviour saves, read through its SyncData.</summary>
        internal static T Saved<T>(string behavior, string key) => (T)Campaign.Current.SaveBehaviors()["Women_In_Calradia." + behavior][key];

        public void Dispose()
        {
            SettingsLoader.MCM_Mode = false;
            Directory.Delete(_folder, true);
        }
    }
}
