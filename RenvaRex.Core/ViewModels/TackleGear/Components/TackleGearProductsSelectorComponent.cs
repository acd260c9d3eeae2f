/*
 * Keeps a "selected" section at the top of a selectable tackle gear list in step with the user's
 * choices and with incoming gear messages. Init must run first, because every other method works
 * through the list view model it stores. Product create/update/delete messages, tackle box
 * changes, row taps and setup toggles all end in a few private helpers that add or remove rows
 * under a header, keep the SelectedItems collection in step, and set the IsSelected flags on
 * matching rows. Each public entry point runs inside ExecuteProtected and reads its cancellation
 * token from the list view model's CancellationTokenSource.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Utils.Items;
using System.Collections.Concurrent;

namespace RenvaRex.Core.ViewModels.TackleGear.Components;

public class TackleGearProductsSelectorComponent : BaseViewModelComponent, ITackleGearProductsSelectorComponent
{
    /// <summary>
    /// Set only by Init and dereferenced without a null check by every other method, so calling
    /// anything before Init fails.
    /// </summary>
    private ITackleGearProductSelectableListViewModel _selectableViewModel;

    public TackleGearProductsSelectorComponent(ICoreServices coreServices)
     : base(coreServices)
    {
    }

    public void Init(ITackleGearProductSelectableListViewModel selectableViewModel)
    {
        this._selectableViewModel = selectableViewModel;
    }

    public async Task OnProductMessageReceived(TackleGearProductMessage message)
    {
        await this.ExecuteProtected(async () =>
        {
            switch (message.Operation)
            {
                case TackleGearOperation.Created:
                    // The new gear is inserted into the list first, then selected and scrolled to;
                    // AddItemToSelection quietly does nothing if the gear belongs to another
                    // category or the setups category is shown.
                    await _selectableViewModel.InsertNewProduct(message.TackleGear);

                    await AddItemToSelection(message.TackleGear.ToGearSummary(), _selectableViewModel.CancellationTokenSource.Token, true);
                    break;
                case TackleGearOperation.Updated:
                    _selectableViewModel.UpdateProduct(message.TackleGear);

                    // Only the copy in the selection section is looked up here; it gets the new
                    // summary and a fresh command that forwards taps to ShowGearDetailsCommand.
                    var gearItem = _selectableViewModel.Items.OfType<GearSummaryItemViewModel>().FirstOrDefault(i => i.IsInSelectionSection && i.GearSummary.Id == message.TackleGear.Id);
                    gearItem?.Update(message.TackleGear.ToGearSummary(), new FAMvxCommand<GearSummaryItemViewModel>((g) => 
                    {
                        _selectableViewModel.ShowGearDetailsCommand.Execute(g);
                    }));
                    break;
                case TackleGearOperation.Deleted:
                    await _selectableViewModel.DeleteProduct(message.TackleGear);

                    // A deleted gear that was never selected has no selection-section row, so the
                    // case ends after deleting the product.
                    var gearSummaryItemVM = _selectableViewModel.Items.OfType<GearSummaryItemViewModel>().FirstOrDefault(i => i.IsInSelectionSection && i.GearSummary.Id == message.TackleGear.Id);

                    if (gearSummaryItemVM == null) {
                        break;
                    }

                    await RemoveItemFromSelection(gearSummaryItemVM, _selectableViewModel.CancellationTokenSource.Token);
                    break;
            }
        });
    }

    public async Task OnMyTackleBoxChanged(MyTackleBoxChangedMessage message)
    {
        await this.ExecuteProtected(async () =>
        {
            // Both flags are read once, before the cache update, so the removal and the re-add
            // branches below decide on the same message state; a null InUserTackleBox counts as
            // not in the tackle box.
            var inSelectedCategory = _selectableViewModel.TackleGearCategoriesViewModelComponent.SelectedCategory.HasSameCategory(message.GearSummary.CategoryId);
            var gearInUserTackleBox = message.GearSummary.InUserTackleBox ?? false;

            // Item is removed from tackle box and selected section
            if (inSelectedCategory && !gearInUserTackleBox) {
                var gearItem = _selectableViewModel.Items.OfType<GearSummaryItemViewModel>().FirstOrDefault(i => i.IsInSelectionSection && i.GearSummary.Id == message.GearSummary.Id);

                if (gearItem != null)
                {
                    await RemoveItemFromSelection(gearItem, _selectableViewModel.CancellationTokenSource.Token);
                }
            }

            // Sits between the two branches: a removed gear leaves the selection before the cache
            // changes, and a re-added gear is selected only after the cache holds it.
            await _selectableViewModel.UpdateTackleGearCacheFrom(message);

            // Item is added back to tackle box and selected section
            if (inSelectedCategory && gearInUserTackleBox)
            { 
                await AddItemToSelection(message.GearSummary, _selectableViewModel.CancellationTokenSource.Token, true);
            }
        });
    }

    /// <summary>
    /// Lazy: each selected row yields the fully loaded model from TackleGearModelsCache with the
    /// same Id, or, when the cache is null or has no match, a model converted from the row's own
    /// summary.
    /// </summary>
    public IEnumerable<UserTackleBoxSummaryModel> GetSelectedModelItems()
    {
        foreach (var selectedItem in _selectableViewModel.SelectedItems)
        {
            var fullyLoadedModelItem = _selectableViewModel.TackleGearModelsCache?.FirstOrDefault(p => p.Id == selectedItem.GearSummary.Id);

            if (fullyLoadedModelItem != null)
            {
                yield return fullyLoadedModelItem;
            } else
            {
                yield return selectedItem.GearSummary.ToUserTackleBoxSummaryModel();
            }
        }
    }

    /// <summary>
    /// A tap toggles selection by Id: a gear already in SelectedItems is removed, any other is
    /// added without scrolling; rows that are not gear summaries, or have a null or empty Id, are
    /// ignored.
    /// </summary>
    public Task ItemSelected(ITackleGearItemViewModel item)
    {
        return ExecuteProtected(async () =>
        {
            if(item is GearSummaryItemViewModel gearItem)
            { 
                if (!string.IsNullOrEmpty(gearItem.GearSummary?.Id))
                {
                    var selectedItem = _selectableViewModel.SelectedItems
                        .FirstOrDefault(s => s.Id == gearItem.GearSummary.Id);

                    if(selectedItem != null)
                    {
                        await RemoveItemFromSelection(selectedItem, _selectableViewModel.CancellationTokenSource.Token);
                    } else
                    {
                        await AddItemToSelection(gearItem.GearSummary, _selectableViewModel.CancellationTokenSource.Token, false);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Method to be called from a <see cref="TackleGearSetupItemViewModel"/> row item when tapping right button 
    /// which should toggle selection of gear setup items
    /// </summary>
    /// <param name="item">The <see cref="TackleGearSetupItemViewModel"/> witch holds the setup items</param>
    /// <returns></returns>
    public Task ToggleGearSetupSelection(TackleGearSetupItemViewModel item)
    {
        // A null row is logged and ignored, and outside the setups category the toggle does
        // nothing.
        return ExecuteProtected(async () =>
        {
            if(item == null)
            {
                _coreServices.Log.Error($"The setup item viewmodel can't be null when toggling setup selection");
                return;
            }

            if(!_selectableViewModel.TackleGearCategoriesViewModelComponent.SelectedCategory.IsSetups)
            {
                return;
            }

            var itemsToToggeSelectionFor = item.GearItemsToToggleSelection.ToList();

            // Keep only gear not yet in the state the toggle aims for, once per gear, so the batch does not add or flip gear already in the target state.
            var isRemoving = item.IsAllSelected;
            // Example: a setup with gear A selected and B not has IsAllSelected false, so only B
            // is kept; if both were selected, both are kept and removed.
            itemsToToggeSelectionFor = itemsToToggeSelectionFor
                .Where(g => _selectableViewModel.SelectedItems.Any(s => s.Id == g.GearSummary.Id) == isRemoving)
                .DistinctBy(g => g.GearSummary.Id)
                .ToList();

            // Make sure setups visual state sync
            foreach (var itemToToggleSelectionFor in itemsToToggeSelectionFor)
            {
                // The same gear can appear in several setup rows, so every setup row gets a chance
                // to flip its copy of each filtered gear.
                foreach (var setupItem in _selectableViewModel.Items.OfType<TackleGearSetupItemViewModel>())
                {
                    setupItem.ToggleGearItemSelectionIfFound(itemToToggleSelectionFor.GearSummary.Id);
                }
            }

            // Perform batch operations in selection to support undo and group operations on the list to be a single batch
            await BatchToggleSetupItemsSelection(itemsToToggeSelectionFor);
        });
    }

    /// <summary>
    /// The gear is added to SelectedItems before any index checks; the later checks and the
    /// cancellation token only decide whether its row is inserted into the visible list.
    /// </summary>
    private async Task AddItemToSelection(GearSummary gearSummary, CancellationToken cancellationToken, bool scrollAfterInserting = false)
    {
        var isSetupsCategory = _selectableViewModel.TackleGearCategoriesViewModelComponent.SelectedCategory.IsSetups;

        if (!_selectableViewModel.TackleGearCategoriesViewModelComponent.SelectedCategory.HasSameCategory(gearSummary.CategoryId) ||
            isSetupsCategory == true)
        {
            return;
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        var selectedItem = _selectableViewModel.CreateSelectedItem(gearSummary);

        _selectableViewModel.SelectedItems.Add(selectedItem);

        {
            var nextIndexOfSelectedItems = _selectableViewModel.GetLastIndexOfSelectedItems() + 1;

            // The index must fall inside the current rows, so an index equal to the row count
            // returns early instead of appending at the end.
            if (nextIndexOfSelectedItems < 0 || nextIndexOfSelectedItems >= _selectableViewModel.Items.Count)
            {
                return;
            }

            // A count of one after the add means this is the category's first selected gear, so
            // the header goes in at the top and shifts later rows down; with a next index of 0 and
            // five rows, the header makes six rows and the index moves to 1, just below it.
            if (_selectableViewModel.SelectedItemsOfSelectedCategory.Count() == 1)
            {
                await _selectableViewModel.Items.InsertTopAsync(new TackleGearHeaderItemViewModel(Strings.Selected.ToUpper()), cancellationToken); 

                if (nextIndexOfSelectedItems < _selectableViewModel.Items.Count - 1)
                {
                    nextIndexOfSelectedItems++;
                }
            }

            if(cancellationToken.IsCancellationRequested)
            {
                return;
            }

            await _selectableViewModel.Items.InsertAsync(nextIndexOfSelectedItems, selectedItem, cancellationToken);

            if(cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // The gear's own row outside the selection section is marked selected so the main list
            // shows its check state.
            var gearVM = _selectableViewModel.Items
                .OfType<GearSummaryItemViewModel>().FirstOrDefault(i => !i.IsInSelectionSection && i.GearSummary.Id == gearSummary.Id);
            if (gearVM != null)
            {
                gearVM.IsSelected = true;
            }

            if(scrollAfterInserting)
            {
                _selectableViewModel.ScrollToGearSummaryItem(gearSummary.Id);
            }
        }
    }

    /// <summary>
    /// The selection-section row is matched on the passed item's Id, and the passed instance is
    /// what gets removed from SelectedItems.
    /// </summary>
    private async Task RemoveItemFromSelection(GearSummaryItemViewModel gearItemToRemove, CancellationToken cancellationToken) 
    {
        var itemToRemove = _selectableViewModel.Items.OfType<GearSummaryItemViewModel>()
            .FirstOrDefault(i => i.IsInSelectionSection && i.GearSummary.Id == gearItemToRemove.Id);

        if (itemToRemove == null || cancellationToken.IsCancellationRequested)
        {
            return;
        }

        await _selectableViewModel.Items.RemoveAsync(itemToRemove, _selectableViewModel.CancellationTokenSource.Token);

        _selectableViewModel.SelectedItems.Remove(gearItemToRemove);

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // The header is expected as the first row because InsertTopAsync put it there, so it goes
        // once the category has no selected gear left.
        if (!_selectableViewModel.SelectedItemsOfSelectedCategory.Any())
        {
            var headerItem = _selectableViewModel.Items.FirstOrDefault();

            if (headerItem != null)
            {
                await _selectableViewModel.Items.RemoveAsync(headerItem, _selectableViewModel.CancellationTokenSource.Token);
            }
        }

        // Update selection state in visible items
        foreach (var updateSelectionStateItem in
           _selectableViewModel.Items.OfType<GearSummaryItemViewModel>().Where(i => i.GearSummary.Id == gearItemToRemove.Id))
        {
            updateSelectionStateItem.IsSelected = false;
        }

        // Update selection state in setup items
        if (_selectableViewModel.TackleGearCategoriesViewModelComponent.SelectedCategory.IsSetups)
        {
            foreach (var setupItem in _selectableViewModel.Items.OfType<TackleGearSetupItemViewModel>())
            {
                setupItem.ToggleGearItemSelectionIfFound(gearItemToRemove.Id);
            }
        }
    }

    /// <summary>
    /// The direction is taken from the first gear alone; the filter in ToggleGearSetupSelection
    /// leaves only gear in one shared state, so the first stands for all.
    /// </summary>
    private async Task BatchToggleSetupItemsSelection(IEnumerable<GearSummaryItemViewModel> gearItems)
    {
        if(gearItems == null || !gearItems.Any())
        {
            return;
        }

        if (_selectableViewModel.SelectedItems.Any(s => s.Id == gearItems.First().GearSummary.Id))
        {
            await RemoveSetupItemsFromSelection(gearItems, _selectableViewModel.CancellationTokenSource.Token);
        }
        else
        {
            await AddSetupItemsToSelection(gearItems, _selectableViewModel.CancellationTokenSource.Token);
        }
    }

    /// <summary>
    /// The count is taken before AddRange so that a change from zero to some selected gear can be
    /// detected and the header inserted once for the whole batch.
    /// </summary>
    private async Task AddSetupItemsToSelection(IEnumerable<GearSummaryItemViewModel> gearItems, CancellationToken cancellationToken)
    {
        var selectedItemsOfSelectedCategoryCount = _selectableViewModel.SelectedItemsOfSelectedCategory.Count();

        var selectedItems = gearItems
            .Select(g => _selectableViewModel.CreateSelectedItem(g.GearSummary))
            .ToList();

        _selectableViewModel.SelectedItems.AddRange(selectedItems);

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        var nextIndexOfSelectedItems = _selectableViewModel.GetLastIndexOfSelectedItems() + 1;

        if (nextIndexOfSelectedItems < 0 || nextIndexOfSelectedItems >= _selectableViewModel.Items.Count)
        {
            return;
        }

        if (selectedItemsOfSelectedCategoryCount == 0 && _selectableViewModel.SelectedItemsOfSelectedCategory.Count() > 0)
        {
            await _selectableViewModel.Items.InsertTopAsync(new TackleGearHeaderItemViewModel(Strings.Selected.ToUpper()), cancellationToken);

            if (nextIndexOfSelectedItems < _selectableViewModel.Items.Count - 1)
            {
                nextIndexOfSelectedItems++;
            }
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // All new rows go in as one block at a single index, not one insert per gear.
        await _selectableViewModel.Items.InsertAsync(nextIndexOfSelectedItems, selectedItems, cancellationToken);
    }

    /// <summary>
    /// Lazy: each gear maps to its row in the selection section, and gear without such a row is
    /// skipped.
    /// </summary>
    private IEnumerable<IFAItem> GetSelectedItemsToRemoveMatching(IEnumerable<GearSummaryItemViewModel> gearItems) 
    {
        foreach(var item in gearItems)
        {
            var itemToRemove = _selectableViewModel.Items.OfType<GearSummaryItemViewModel>()
                .FirstOrDefault(i => i.IsInSelectionSection && i.GearSummary.Id == item.Id);

            if(itemToRemove != null)
            {
                yield return itemToRemove;
            }
        }
    }

    private async Task RemoveSetupItemsFromSelection(IEnumerable<GearSummaryItemViewModel> gearItems, CancellationToken cancellationToken)
    {
        // Materialised with ToList so the set of rows is fixed before RemoveItemsAsync changes
        // Items, which the lazy query reads.
        var itemsToRemove = GetSelectedItemsToRemoveMatching(gearItems).ToList();

        if (itemsToRemove == null || !itemsToRemove.Any() || cancellationToken.IsCancellationRequested)
        {
            return;
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        await _selectableViewModel.Items.RemoveItemsAsync(itemsToRemove, _selectableViewModel.CancellationTokenSource.Token);

        // The row instances found in the list, not the gear items passed in, are removed from
        // SelectedItems.
        foreach(var item in itemsToRemove.OfType<GearSummaryItemViewModel>())
        {
            _selectableViewModel.SelectedItems.Remove(item);
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // As in RemoveItemFromSelection, the first row is taken as the header and removed once the
        // category has no selected gear left.
        if (!_selectableViewModel.SelectedItemsOfSelectedCategory.Any())
        {
            var headerItem = _selectableViewModel.Items.FirstOrDefault();

            if (headerItem != null)
            {
                await _selectableViewModel.Items.RemoveAsync(headerItem, _selectableViewModel.CancellationTokenSource.Token);
            }
        }
    }
}
