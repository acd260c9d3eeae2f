using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components;

/// <summary>
/// Interface for creating a list view model which heavily relies on searching to find its items.
/// </summary>
public interface ISearchableActionsViewModel
{
    IMvxCommand<string> SearchCommand { get; }
    /// <summary>
    /// This is separate from SearchCommand, which takes the term as text changes, and it has no
    /// argument.
    /// </summary>
    IMvxCommand SearchClikedCommand { get; }
    IMvxCommand CancelSearchCommand { get; }
    IMvxAsyncCommand RequestMoreDataCommand { get; }
}
