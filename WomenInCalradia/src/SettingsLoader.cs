/*
 * Loads the mod's configuration. When the MBOptionScreen module is active, it first loads a
 * separate assembly and creates MCMConfig. In every case it then deserializes the given XML file
 * into XMLConfig.Instance.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using TaleWorlds.LinQuick;
using TaleWorlds.ModuleManager;



namespace Women_In_Calradia
{
    public static class SettingsLoader
    {
        public static bool MCM_Mode = false;

        public static Settings LoadSettings(string filepath)
        {
            if (ModuleHelper.GetActiveModules().ContainsQ(a => a?.Id == "Bannerlord.MBOptionScreen"))
            {
                Assembly.LoadFrom(Path.Combine(ModuleHelper.GetModuleFullPath("WomeninCalradia"), "bin", "Win64_Shipping_Client", "Women In Calradia MCM.dll"));

                new MCMConfig();

                MCM_Mode = true;
            }

            using (XmlReader reader = XmlReader.Create(filepath))
            {
                reader.MoveToContent();
                // The root name comes from the file itself, so any root element is accepted; a
                // missing or malformed file throws out of this method.
                XmlSerializer deserializer = new XmlSerializer(typeof(XMLConfig), new XmlRootAttribute { ElementName = reader.Name });
                XMLConfig.Instance = (XMLConfig)deserializer.Deserialize(reader);
            }

            return Settings.Instance;
        }


    }
}
