// Stand-in for the game, not the game: paths, messages and list helpers of its base library.
namespace TaleWorlds.Library
{
    /// <summary>The game's folder; the host sets it to the folder it laid out.</summary>
    public static class BasePath
    {
        public static string Name { get; internal set; } = "";
    }
}
