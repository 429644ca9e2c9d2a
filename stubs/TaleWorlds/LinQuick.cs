// Stand-in for the game, not the game: its quick list helpers.
using System;
using System.Collections.Generic;

namespace TaleWorlds.LinQuick
{
    public static class LinQuickExtensions
    {
        public static bool ContainsQ<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            foreach (T item in source)
            {
                if (predicate(item)) return true;
            }
            return false;
        }
    }
}
