/*
 * Editing of the map's selected quick actions. Initialize receives the current MapQuickMenuOption
 * list, while Items and the nullable selection and move commands drive choosing and reordering.
 * CanDragFrom checks an index, and GetSelectedItemsIfValid returns the resulting list.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IMapManageQuickActionsViewModelComponent
{
    FAObservableCollection<IListItem> Items { get; }
    IMvxCommand<IListItem>? ItemSelectedCommand { get; }
    IMvxCommand<(int, int)>? MoveItemCommand { get; }
    string SelectedLabel { get; }
    ITMvxInteraction SelectedItemRemovedInteraction { get; }

    Task Initialize(
        IReadOnlyList<MapQuickMenuOption> selectedOptions,
        CancellationToken aliveToken);
    
    bool CanDragFrom(int index);
    List<MapQuickMenuOption> GetSelectedItemsIfValid(bool showValidation);
}
