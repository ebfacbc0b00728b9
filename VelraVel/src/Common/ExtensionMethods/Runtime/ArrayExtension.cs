using System;

namespace VelraVel.Common.ExtensionMethods.Runtime
{
    public static class ArrayExtension
    {
        #region Public Methods
        
        /// <summary>
        /// Returns the search object index.
        /// </summary>
        /// <returns>
        /// It returns -1 if the search object is not found.
        /// </returns>
        public static int IndexOf<T>(this T[] array, T @object)
        {
            // Scans from the start, so the first match wins when the value appears more than once.
            for (var i = 0; i < array.Length; i++)
            {
                if (array[i].Equals(@object))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the search object index in the out parameter.
        /// </summary>
        /// <returns>
        /// Returns false if the object is not found.
        /// </returns>
        public static bool IndexOf<T>(this T[] array, T @object, out int index)
        {
            // True exactly when the single-array search found a match; index is -1 otherwise.
            index = array.IndexOf(@object);

            return index != -1;
        }

        /// <summary>
        /// Searches rows in order and returns {row, column} of the first match, e.g. {2, 0}; {-1,
        /// -1} when nothing matches.
        /// </summary>
        public static int[] IndexOf<T>(this T[][] array, T @object)
        {
            for (var i = 0; i < array.Length; i++)
            {
                var index = array[i].IndexOf(@object);

                if (index != -1)
                {
                    return new[] { i, index };
                }
            }

            return new[] { -1, -1 };
        }

        #endregion
    }
}
