// Stand-in for the game, not the game: the core game objects.
namespace TaleWorlds.Core
{
    public interface IGameStarter
    {
    }

    public class Game
    {
    }
}
