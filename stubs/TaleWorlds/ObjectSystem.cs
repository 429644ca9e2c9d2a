// Stand-in for the game, not the game: named game objects and the registry that finds them by id.
// The registry is filled from the modules' data files (characters and items) and by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;
using TaleWorlds.Library;
using TaleWorlds.Localization;

namespace TaleWorlds.ObjectSystem
{
    public abstract class MBObjectBase
    {
        public string StringId { get; internal set; }

        internal TextObject NameText { get; set; } = new TextObject();

        public TextObject GetName() => NameText;

        public override string ToString() => NameText.ToString();
    }

    public class MBObjectManager
    {
        private readonly Dictionary<(Type, string), MBObjectBase> _objects = new Dictionary<(Type, string), MBObjectBase>();
        private readonly List<MBObjectBase> _order = new List<MBObjectBase>();

        public static MBObjectManager Instance { get; internal set; } = new MBObjectManager();

        public T GetObject<T>(string objectName) where T : MBObjectBase
        {
            return _objects.TryGetValue((typeof(T), objectName), out MBObjectBase found) ? (T)found : null;
        }

        internal MBReadOnlyList<T> GetObjectTypeList<T>() where T : MBObjectBase => new MBReadOnlyList<T>(_order.OfType<T>());

        internal T Register<T>(T item) where T : MBObjectBase
        {
            if (_objects.TryGetValue((typeof(T), item.StringId), out MBObjectBase old)) _order.Remove(old);
            _objects[(typeof(T), item.StringId)] = item;
            _order.Add(item);
            return item;
        }

        internal CultureObject GetOrAddCulture(string id)
        {
            return GetObject<CultureObject>(id) ?? Register(new CultureObject { StringId = id, NameText = new TextObject(id) });
        }

        /// <summary>
        /// Reads a data file of a module: &lt;Character id name age female occupation culture body/&gt;
        /// and &lt;Item id name type tier food/&gt; elements, anywhere in the file.
        /// </summary>
        internal void LoadXmlFile(string path)
        {
            XDocument document = XDocument.Load(path);
            foreach (XElement element in document.Descendants("Character"))
            {
                Register(new CharacterObject
                {
                    StringId = (string)element.Attribute("id"),
                    NameText = new TextObject((string)element.Attribute("name")),
                    Age = (float?)element.Attribute("age") ?? 20f,
                    IsFemale = (bool?)element.Attribute("female") ?? false,
                    Occupation = Enum.Parse<Occupation>((string)element.Attribute("occupation") ?? "Wanderer"),
                    Culture = GetOrAddCulture((string)element.Attribute("culture") ?? "neutral"),
                    Body = new StaticBodyProperties((string)element.Attribute("body") ?? ""),
                });
            }
            foreach (XElement element in document.Descendants("Item"))
            {
                Register(new ItemObject
                {
                    StringId = (string)element.Attribute("id"),
                    NameText = new TextObject((string)element.Attribute("name")),
                    ItemType = Enum.Parse<ItemObject.ItemTypeEnum>((string)element.Attribute("type")),
                    Tier = Enum.Parse<ItemObject.ItemTiers>((string)element.Attribute("tier") ?? "Tier1"),
                    IsFood = (bool?)element.Attribute("food") ?? false,
                });
            }
        }
    }
}
