namespace RenvaRex.Core.Lists.Collections;

/// <summary>
/// 
/// </summary>
/// <typeparam name="T">Type of the list.</typeparam>
public interface IChangesBuilderRemoves<T> : IChangesBuiderAdds<T>, IChangesBuilder<T>, IListChangerApplyer<T>
{
    ///<inheritdoc />
    IChangesBuilderRemoves<T> Remove(ListPosition<T> position);
    
    ///<inheritdoc />
    IChangesBuilderRemoves<T> RemoveAll(ListPosition<T> position);
    
    ///<inheritdoc />
    IChangesBuilderRemoves<T> RemoveAll(ListRange<T> range);
}

/// <summary>
/// 
/// </summary>
/// <typeparam name="T">Type of the list.</typeparam>
public interface IChangesBuiderAdds<T> : IChangesBuilder<T>, IListChangerApplyer<T>
{
    ///<inheritdoc />
    IChangesBuiderAdds<T> Add(ListPosition<T> position, Func<int, int, T> itemProducer);

    ///<inheritdoc />
    IChangesBuiderAdds<T> Add(ListPosition<T> position, T item);
    
    ///<inheritdoc />
    IChangesBuiderAdds<T> Add(ListPosition<T> position, Func<int, int, IEnumerable<T>> itemProducer);
    
    ///<inheritdoc />
    IChangesBuiderAdds<T> Add(ListPosition<T> position, IEnumerable<T> items);
    
    ///<inheritdoc />
    IChangesBuilderReplaces<T> ItemReplaced(ListPosition<T> position);
    
    ///<inheritdoc />    
    IChangesBuilderReplaces<T> ItemRefreshed(ListPosition<T> position);
    
    ///<inheritdoc />
    IChangesBuilderReplaces<T> Replace(ListPosition<T> position, T item);

    ///<inheritdoc />
    IChangesBuiderAdds<T> ReplaceOrAdd(ListPosition<T> replacePosition, ListPosition<T> addPosition, T item);
    
    ///<inheritdoc />
    IChangesBuiderAdds<T> Clear();
    
    ///<inheritdoc />
    IChangesBuiderAdds<T> Move(ListPosition<T> @from, ListPosition<T> to);
    
    ///<inheritdoc />
    IChangesBuilderReplaces<T> Filter(ListRange<T> range, Func<IEnumerable<T>, IEnumerable<T>> filter, Func<T, T, bool> isMatch, Func<T, T, bool>? hasUpdated = null);

    ///<inheritdoc />
    IChangesBuilderReplaces<T> Switch(ListRange<T> range, IEnumerable<T> items, Func<T, T, bool> isMatch, Func<T, T, bool>? hasUpdated = null);
    
    ///<inheritdoc />
    IChangesBuiderAdds<T> RefreshAll(ListRange<T> range);
}

/// <summary>
/// 
/// </summary>
/// <typeparam name="T">Type of the list.</typeparam>
public interface IChangesBuilderReplaces<T> : IChangesBuilder<T>, IListChangerApplyer<T>
{
    ///<inheritdoc />
    IChangesBuilderRemoves<T> Remove(ListPosition<T> position);
    
    ///<inheritdoc />
    IChangesBuilderRemoves<T> RemoveAll(ListPosition<T> position);
    
    ///<inheritdoc />
    IChangesBuilderRemoves<T> RemoveAll(ListRange<T> range);
    
    ///<inheritdoc />
    IChangesBuiderAdds<T> Add(ListPosition<T> position, Func<int, int, T> itemProducer);
    
    ///<inheritdoc />
    IChangesBuiderAdds<T> Add(ListPosition<T> position, T item);
    
    ///<inheritdoc />
    IChangesBuiderAdds<T> Add(ListPosition<T> position, Func<int, int, IEnumerable<T>> itemProducer);
    
    ///<inheritdoc />
    IChangesBuiderAdds<T> Add(ListPosition<T> position, IEnumerable<T> items);

    ///<inheritdoc />
    IChangesBuilderReplaces<T> ItemReplaced(ListPosition<T> position);
    
    ///<inheritdoc />
    IChangesBuilderReplaces<T> ItemRefreshed(ListPosition<T> position);
    
    ///<inheritdoc />
    IChangesBuilderReplaces<T> Replace(ListPosition<T> position, T item);
    
}

/// <summary>
/// 
/// </summary>
/// <typeparam name="T">Type of the list.</typeparam>
public interface IChangesBuilder<T> : IListChangerApplyer<T>
{
}

/// <summary>
/// 
/// </summary>
/// <typeparam name="T">Type of the list.</typeparam>
public interface IListChangerApplyer<T>
{
    /// <summary>
    /// Applies the changes to the list you provied in the constructor and returns the <see cref="OperationResult"/> via hte <see cref="IList{T}.CollectionChanged"/>.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns></returns>
    Task ApplyAsync(CancellationToken cancellationToken = default);
}
