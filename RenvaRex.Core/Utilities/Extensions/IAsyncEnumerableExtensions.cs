/*
 * Drains an async sequence into a List, awaiting each item in order; the task completes only once
 * the source has ended.
 */
namespace RenvaRex.Core.Utilities.Extensions;
public static class IAsyncEnumerableExtensions
{
    public static async Task<List<T>> ToListAsync<T>(this IAsyncEnumerable<T> items)
    {
        var evaluatedItems = new List<T>();
        await foreach (var item in items)
            evaluatedItems.Add(item);
        return evaluatedItems;
    }
}
