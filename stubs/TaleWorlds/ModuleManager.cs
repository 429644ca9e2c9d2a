// Stand-in for the game, not the game: the modules the game was started with. The host says which
// modules are active; each one lives in <game folder>/Modules/<Id>/.
using System.Collections.Generic;
using System.IO;
using TaleWorlds.Library;

namespace TaleWorlds.ModuleManager
{
    public class ModuleInfo
    {
        internal ModuleInfo(string id) { Id = id; }

        public string Id { get; }
    }

    public static class ModuleHelper
    {
        internal static readonly List<ModuleInfo> ActiveModules = new List<ModuleInfo>();

        public static IEnumerable<ModuleInfo> GetActiveModules() => ActiveModules;

        public static string GetModuleFullPath(string moduleId) => Path.Combine(BasePath.Name, "Modules", moduleId) + Path.DirectorySeparatorChar;

        internal static void SetActiveModules(IEnumerable<string> ids)
        {
            ActiveModules.Clear();
            foreach (string id in ids) ActiveModules.Add(new ModuleInfo(id));
        }
    }
}
