// Replacement for the options-menu library (MCM), not the library: global settings classes and
// their one instance per class, read from the file the options menu saved for them.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using TaleWorlds.Library;

namespace MCM.Abstractions.Base.Global
{
    /// <summary>
    /// A settings set shared by all games. Its saved file is
    /// &lt;game folder&gt;/Configs/ModSettings/Global/&lt;FolderName&gt;/&lt;Id&gt;.json: a JSON object
    /// (format json2) that maps property names to their saved values.
    /// </summary>
    public abstract class GlobalSettings
    {
        public abstract string Id { get; }
        public abstract string DisplayName { get; }
        public virtual string FolderName => "";
        public virtual string FormatType => "json2";

        internal string SavedFilePath => Path.Combine(BasePath.Name, "Configs", "ModSettings", "Global", FolderName, Id + ".json");

        /// <summary>Sets each saved value on the property of the same name; others keep their initial values.</summary>
        internal void ReadSavedFile()
        {
            if (!File.Exists(SavedFilePath))
            {
                return;
            }
            using JsonDocument document = JsonDocument.Parse(File.ReadAllText(SavedFilePath));
            foreach (JsonProperty saved in document.RootElement.EnumerateObject())
            {
                PropertyInfo? property = GetType().GetProperty(saved.Name, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(this, saved.Value.Deserialize(property.PropertyType));
                }
            }
        }
    }

    public abstract class GlobalSettings<T> : GlobalSettings where T : GlobalSettings, new()
    {
        private static T? _instance;

        /// <summary>Created and read from its saved file on first use, then kept.</summary>
        public static T Instance
        {
            get
            {
                if (_instance is null)
                {
                    _instance = new T();
                    _instance.ReadSavedFile();
                }
                return _instance;
            }
        }
    }

    /// <summary>Settings whose options are described by attributes on their properties.</summary>
    public abstract class AttributeGlobalSettings<T> : GlobalSettings<T> where T : GlobalSettings, new()
    {
    }
}
