// Stand-in for the game, not the game: the base class of a module's entry class.
using TaleWorlds.Core;

namespace TaleWorlds.MountAndBlade
{
    public abstract class MBSubModuleBase
    {
        protected internal virtual void OnSubModuleLoad() { }

        protected internal virtual void OnGameStart(Game game, IGameStarter gameStarterObject) { }
    }
}
