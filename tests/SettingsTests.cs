/*
 * Checks how SettingsLoader.LoadSettings picks its source. With only Native active, it reads the
 * four switches from the XML file, whatever the root element is called. With the options-menu
 * module active, the MCM dll placed in the module's bin folder and a saved JSON file, it takes the
 * JSON values and defaults for keys the JSON lacks. Each test gets a fresh temporary game folder,
 * and Dispose resets MCM mode and the active modules before deleting the folder.
 */
using System;
using System.IO;
using TaleWorlds.Library;
using TaleWorlds.ModuleManager;
using Women_In_Calradia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WomenInCalradia.Tests
{
    public class SettingsTests : IDisposable
    {
        private readonly string _game = Directory.CreateTempSubdirectory("wic-settings-").FullName;

        /// <summary>
        /// Resets the static state the tests change, so the next test starts in XML mode with no
        /// active modules.
        /// </summary>
        public void Dispose()
        {
            SettingsLoader.MCM_Mode = false;
            ModuleHelper.SetActiveModules(Array.Empty<string>());
            Directory.Delete(_game, true);
        }

        private string WriteConfig(string root, bool noAging, bool interactions, bool merchant, bool male)
        {
            string path = Path.Combine(_game, "config.xml");
            // bool.ToString gives True and False, which are lowercased here to true and false.
            File.WriteAllText(path, $"<{root}><No_Aging_Mode>{noAging.ToString().ToLower()}</No_Aging_Mode><Additional_Interactions>{interactions.ToString().ToLower()}</Additional_Interactions><Merchant>{merchant.ToString().ToLower()}</Merchant><Male_Companions>{male.ToString().ToLower()}</Male_Companions></{root}>");
            return path;
        }

        [Fact]
        public void XmlModeReadsTheSwitchesWhateverTheRootIsCalled()
        {
            ModuleHelper.SetActiveModules(new[] { "Native" });
            SettingsLoader.MCM_Mode = false;

            Settings.Instance = SettingsLoader.LoadSettings(WriteConfig("AnyRoot", true, false, true, false));

            Assert.False(SettingsLoader.MCM_Mode);
            Assert.True(Settings.Instance.No_Aging_Mode);
            Assert.False(Settings.Instance.Additional_Interactions);
            Assert.True(Settings.Instance.Merchant);
            Assert.False(Settings.Instance.Male_Companions);
        }

        [Fact]
        public void OptionsMenuModeReadsTheSavedSettingsAndDefaultsForTheRest()
        {
            // Points the game base path at the temporary folder, so the loader finds the dll and
            // the saved settings under it.
            BasePath.Name = _game;
            string bin = Path.Combine(_game, "Modules", "WomeninCalradia", "bin", "Win64_Shipping_Client");
            Directory.CreateDirectory(bin);
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Women In Calradia MCM.dll"), Path.Combine(bin, "Women In Calradia MCM.dll"));
            string saved = Path.Combine(_game, "Configs", "ModSettings", "Global", "WomenInCalraida");
            Directory.CreateDirectory(saved);
            // Only two keys are saved, so the other two switches come from defaults rather than
            // the file.
            File.WriteAllText(Path.Combine(saved, "WomenInCalraida_MCM.json"), "{ \"No_Aging_Mode\": false, \"Merchant\": false }");
            ModuleHelper.SetActiveModules(new[] { "Native", "Bannerlord.MBOptionScreen" });

            Settings.Instance = SettingsLoader.LoadSettings(WriteConfig("Config", true, false, true, false));

            // The XML values true, false, true, false are all overridden: the two saved keys read
            // false and the two missing ones read true.
            Assert.True(SettingsLoader.MCM_Mode);
            Assert.False(Settings.Instance.No_Aging_Mode);
            Assert.True(Settings.Instance.Additional_Interactions);
            Assert.False(Settings.Instance.Merchant);
            Assert.True(Settings.Instance.Male_Companions);
        }
    }
}
