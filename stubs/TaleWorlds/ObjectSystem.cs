// Stand-in for the game, not the game: named game objects.
using TaleWorlds.Localization;

namespace TaleWorlds.ObjectSystem
{
    public abstract class MBObjectBase
    {
        public string StringId { get; internal set; }

        internal TextObject NameText { get; set; } = new TextObject();

        public TextObject GetName() => NameText;
    }
}
