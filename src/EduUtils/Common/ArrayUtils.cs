using System.Collections.Generic;

namespace EduUtils.Common
{
    public static class ArrayUtils
    {
        /// <summary>
        /// Shuffles the array in place.
        /// </summary>
        public static void randomize<T>(ref T[] array)
        {
            Shuffle(array);
        }

        /// <summary>
        /// Shuffles the list in place.
        /// </summary>
        public static void randomizeList<T>(ref List<T> list)
        {
            Shuffle(list);
        }

        /// <summary>
        /// Fisher-Yates with UnityEngine.Random, so a seed repeats the order.
        /// </summary>
        private static void Shuffle<T>(IList<T> items)
        {
            for (int i = items.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T item = items[i];
                items[i] = items[j];
                items[j] = item;
            }
        }
    }
}
