/*
 * Defines a changes builder that can also queue additions; each Add returns the builder, so calls
 * can be chained.
 */
namespace RenvaRex.Core.Lists.Collections;
public interface IChangesBuiderAdds<T> : IChangesBuilder<T>
{
	/// <summary>
	/// The overloads take a single item, several items or a producer callback.
	/// </summary>
	IChangesBuiderAdds<T> Add(ListPosition<T> position, Func<int, int, T> itemProducer);
	IChangesBuiderAdds<T> Add(ListPosition<T> position, Func<int, int, IEnumerable<T>> itemProducer);
	IChangesBuiderAdds<T> Add(ListPosition<T> position, T item);
	IChangesBuiderAdds<T> Add(ListPosition<T> position, IEnumerable<T> items);
}
