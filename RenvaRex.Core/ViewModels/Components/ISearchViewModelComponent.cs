namespace RenvaRex.Core.ViewModels.Components;

/// <summary>
/// A search component for the view model T with search arguments W: searching, paging and
/// clearing as in <see cref="ISearchViewModelComponentBase{T, W}"/>.
/// </summary>
public interface ISearchViewModelComponent<in T, W> : ISearchViewModelComponentBase<T, W> where W : SearchArgs
{
}
