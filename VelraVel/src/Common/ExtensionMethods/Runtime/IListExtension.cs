/*
 * Swaps two list elements in place. Equal indexes, or any index outside 0 to Count-1, make it
 * return without changing the list or throwing.
 */
using System.Collections.Generic;

namespace VelraVel.Common.ExtensionMethods.Runtime
{
    public static class IListExtension
    {
        public static void Swap<T>(this IList<T> list, int indexA, int indexB)
        {
            if (indexA == indexB)
            {
                return;
            }

            if (indexA < 0 || indexA >= list.Count)
            {
                return;
            }

            if (indexB < 0 || indexB >= list.Count)
            {
                return;
            }

            var tmp = list[indexA];

            list[indexA] = list[indexB];
            list[indexB] = tmp;
        }
    }
}
