namespace RenvaRex.Core.Lists.Collections;

public static partial class ListChangerCore
{
    /// <summary>
    /// First index in list[startIndex, startIndex + count) whose item matches <paramref name="item"/>,
    /// or null when none does.
    /// </summary>
    private static int? FindIndexIn<T>(IList<T> list, int startIndex, int count, T item, Func<T, T, bool> isMatch)
    {
        for (int index = startIndex; index < startIndex + count; index++)
        {
            if (isMatch(list[index], item))
            {
                return index;
            }
        }

        return null;
    }
}
