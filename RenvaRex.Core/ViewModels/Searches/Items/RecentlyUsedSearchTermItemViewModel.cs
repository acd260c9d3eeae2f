/*
 * Holds a recent search term for one row, and its RemoveCommand passes this row object itself to
 * the supplied command rather than a command parameter.
 */
using System.Windows.Input;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Searches.Items;

public class RecentlyUsedSearchTermItemViewModel : ISearchResultItem
{
    public RecentlyUsedSearchTermItemViewModel(string searchTerm, ICommand removeCommand)
    {
        SearchTerm = searchTerm;
        RemoveCommand = new FAMvxCommand(() => removeCommand.Execute(this));
    }

    public string SearchTerm { get; }
    public ICommand RemoveCommand { get; }
}
