/*
 * Fluent builder stage for removals: each call returns the stage, so more removes, adds or an
 * apply can follow.
 */
namespace RenvaRex.Core.Lists.Collections
{
    public interface IChangesBuilderRemoves<T> : IChangesBuiderAdds<T>, IChangesBuilder<T>
    {
        IChangesBuilderRemoves<T> Remove(ListPosition<T> position);

        IChangesBuilderRemoves<T> RemoveAll(ListPosition<T> position);

        IChangesBuilderRemoves<T> RemoveAll(ListRange<T> position);
    }    
}
