/*
 * Base contract for a search mediator that is searchable, reloadable and tied to a view model's
 * lifetime. It tracks whether the end of the data was reached and whether favorites are shown.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Utilities.ViewModels;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Searches.Utils;

public interface ISearchMediator : ISearchableViewModel, IReloadEnabled, IAliveViewModel
{
    bool ReachedDataEnd { get; set; }

    bool ShowFavorites { get; set; }

    IMvxCommand ShowFavoritesCommand { get; }

    Action OnAfterSearchCancelled { get; set; }

    Task LoadDataAsync();

    void Dispose();
}
