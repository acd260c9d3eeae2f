namespace RenvaRex.Core.Lists.Collections.Extensions
{
    public static class ListIndex
    {
        /// <summary>
        /// Index of the first of the first <paramref name="count"/> items that matches
        /// <paramref name="item"/>, or null when none does.
        /// </summary>
        public static int? FindIndexIfIn<T>(this IList<T> list, int count, T item, Func<T, T, bool> isMatch)
        {
            return list.IndexOf(item, 0, count, isMatch);
        }

        /// <summary>
        /// Index of the first item in list[startIndex, endIndex) that matches <paramref name="item"/>,
        /// or null when none does.
        /// </summary>
        public static int? IndexOf<T>(this IList<T> list, T item, int startIndex, int endIndex, Func<T, T, bool> isMatch)
        {
            for (int index = startIndex; index < endIndex; index++)
            {
                if (isMatch(list[index], item))
                {
                    return index;
                }
            }

            return null;
        }
    }
}
