namespace RenvaRex.Core.Lists.Collections;

public interface IChangesBuiderMixed<T> : IChangesBuilderReplaces<T>, IChangesBuilderRemoves<T>, IChangesBuiderAdds<T>
{
	/// <summary>
	/// Clear and RefreshAll return the adds-only builder, so only additions can follow them in a
	/// chain.
	/// </summary>
	IChangesBuiderAdds<T> Clear();
	IChangesBuiderAdds<T> Move(ListPosition<T> from, ListPosition<T> to);
	/// <summary>
	/// Filter and Switch return the replaces builder, which narrows what can be chained next.
	/// </summary>
	IChangesBuilderReplaces<T> Filter(ListRange<T> range, Func<IEnumerable<T>, IEnumerable<T>> filter, Func<T, T, bool> isMatch, Func<T, T, bool>? hasUpdated = null);
	IChangesBuilderReplaces<T> Switch(ListRange<T> range, IEnumerable<T> items, Func<T, T, bool> isMatch, Func<T, T, bool>? hasUpdated = null);
	IChangesBuiderAdds<T> RefreshAll(ListRange<T> range);
}
