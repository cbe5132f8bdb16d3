using System;
using C5;

namespace SOLVINIX.Collections.Extensions
{
    /// <summary>
    /// Search methods for C5 lists.
    /// </summary>
    internal static class ArrayListExtensions
    {
        /// <summary>
        /// Find the first item from a start index that matches a predicate
        /// </summary>
        /// <param name="list">The list to search</param>
        /// <param name="startIndex">The index where the search begins</param>
        /// <param name="predicate">The test an item must pass</param>
        /// <returns>The index of the item found, or -1 when none matches</returns>
        public static int FindIndex<T>(this ArrayList<T> list, int startIndex, Func<T, bool> predicate)
        {
            for (int i = startIndex; i < list.Count; i++)
            {
                if (predicate(list[i])) return i;
            }

            return -1;
        }
    }
}
