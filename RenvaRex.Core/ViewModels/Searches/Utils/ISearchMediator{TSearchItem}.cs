/*
 * Adds, to the base search mediator, a command that receives the selected item, typed by the
 * reference type TSearchItem.
 */
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Searches.Utils;

public interface ISearchMediator<TSearchItem> : ISearchMediator, ISearchableViewModel<TSearchItem> where TSearchItem : class
{
    IMvxCommand<TSearchItem> SearchItemSelectedCommand { get; }
}
