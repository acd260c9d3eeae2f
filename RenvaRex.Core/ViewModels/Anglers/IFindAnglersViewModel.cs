/*
 * Combines the list and alive view model interfaces and adds a page index.
 */
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Anglers;

public interface IFindAnglersViewModel : IFAListViewModel, IAliveViewModel
{
    int PageIndex { get; }
}
