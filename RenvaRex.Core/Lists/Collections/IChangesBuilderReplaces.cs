/*
 * Fluent builder stage that replaces, marks or refreshes items at a position, layered on top of
 * the removal stage.
 */
namespace RenvaRex.Core.Lists.Collections
{
    using System.Collections.Generic;

    public interface IChangesBuilderReplaces<T> : IChangesBuilderRemoves<T>
    {
        IChangesBuilderReplaces<T> ItemReplaced(ListPosition<T> position);

        IChangesBuilderReplaces<T> ItemRefreshed(ListPosition<T> position);

        IChangesBuilderReplaces<T> Replace(ListPosition<T> position, T item);
        
        IChangesBuilderReplaces<T> Replace(ListPosition<T> position, IEnumerable<T> items);
        
        /// <summary>
        /// Unlike the other members, this returns the adding stage rather than the replacing one.
        /// </summary>
        IChangesBuiderAdds<T> ReplaceOrAdd(ListPosition<T> replacePosition, ListPosition<T> addPosition, T item);
    }    
}
