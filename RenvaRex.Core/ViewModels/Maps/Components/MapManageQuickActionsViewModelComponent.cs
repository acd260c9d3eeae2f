/*
 * Keeps the chosen map quick-menu options and shows them as a flat list: selected options first,
 * then a header and the unselected options for each group that still has any left. Initialize
 * drops options the user can't use and builds the list. Tapping an item toggles its option and
 * rebuilds the list, diffing the new items against the current ones. Dragging reorders rows only
 * within the selected block. GetSelectedItemsIfValid checks the count against the one-to-five
 * bounds and can show an alert.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public class MapManageQuickActionsViewModelComponent :
    BaseViewModelComponent,
    IMapManageQuickActionsViewModelComponent
{
    private const int SELECT_MIN = 1;
    private const int SELECT_LIMIT = 5;

    private readonly IMembershipLevelService _membershipLevelService;

    /// <summary>
    /// Every change replaces this set rather than editing it in place; its enumeration order is the
    /// display order of the selected block and the index space used by drags.
    /// </summary>
    private HashSet<MapQuickMenuOption> _selectedOptions = [];

    public CancellationToken AliveToken { get; set; }
    public FAObservableCollection<IListItem> Items { get; } = [];
    public IMvxCommand<IListItem> ItemSelectedCommand { get; }
    public IMvxCommand<(int, int)> MoveItemCommand { get; }
    public ITMvxInteraction SelectedItemRemovedInteraction { get; }

    public IReadOnlySet<MapQuickMenuOption> SelectedOptions => _selectedOptions;

    /// <summary>
    /// With three options selected this reads "3 of 5 selected"; RebuildList raises its change
    /// notification.
    /// </summary>
    public string SelectedLabel => $"{_selectedOptions.Count} of {SELECT_LIMIT} selected";

    public MapManageQuickActionsViewModelComponent(
        ICoreServices coreServices,
        IMembershipLevelService membershipLevelService,
        IMvxHelper mvxHelper) : base(coreServices)
    {
        _membershipLevelService = membershipLevelService;

        ItemSelectedCommand = new MvxAsyncCommand<IListItem>(OnItemSelectedAsync);
        MoveItemCommand = new MvxAsyncCommand<(int items1, int items2)>(OnItemMovedAsync);
        SelectedItemRemovedInteraction = mvxHelper.CreateInteraction();
    }

    public async Task Initialize(
        IReadOnlyList<MapQuickMenuOption>? selectedOptions,
        CancellationToken aliveToken)
    {
        AliveToken = aliveToken;
        // A null input gives an empty selection.
        _selectedOptions = selectedOptions?.Where(c => c.IsAvailableToUser())
                                           .ToHashSet() ?? [];

        await RebuildList();
    }

    private async Task RebuildList()
    {
        var availableOptions = MapQuickActionMenuOptionsExtensions.AvailableOptions;
        var items = BuildListItems(availableOptions)
            .ToList();

        // IsMatch pairs old and new items, and HasSelectionStateChanged flags a matched pair whose
        // selection or enablement differs.
        await Items.BatchUpdate()
                   .Switch(items, ListChangesBuilderExtensions.IsMatch, HasSelectionStateChanged)
                   .ApplyAsync(AliveToken);

        await RaisePropertyChanged(nameof(SelectedLabel));

        static bool HasSelectionStateChanged(IListItem oldItem, IListItem newItem)
        {
            if (oldItem is MapQuickActionListItem oldAction && newItem is MapQuickActionListItem newAction)
            {
                return oldAction.IsSelected != newAction.IsSelected
                       || oldAction.IsSelectionEnabled != newAction.IsSelectionEnabled;
            }

            // Headers and any other item types never count as changed.
            return false;
        }
    }

    private async Task OnItemMovedAsync((int items1, int items2) changes)
    {
        var item = changes.items1;
        var toPosition = changes.items2;

        // Only rows in the selected block, indices 0 to count-1, can be dragged; other indices are
        // ignored.
        if (!CanDragFrom(item))
        {
            return;
        }

        // Clamps the drop target to the last selected row, so with 3 selected a drop at index 7
        // becomes index 2.
        toPosition = Math.Min(toPosition, _selectedOptions.Count - 1);

        var element = _selectedOptions.ElementAt(item);
        var newCollection = _selectedOptions
                            .Where(c => c != element)
                            .ToList();

        // The element is removed before insertion, so toPosition indexes the list without it.
        newCollection.Insert(toPosition, element);

        // The list's new order becomes the enumeration order of the rebuilt set.
        _selectedOptions = newCollection.ToHashSet();

        // Moves the existing row instead of rebuilding; selected rows come first in Items, so
        // their positions match set indices.
        await Items.BatchUpdate()
                   .Move(Items.WherePosition(c => c is MapQuickActionListItem items && items.Option == element),
                         Items.SkipPositions(toPosition))
                   .ApplyAsync(AliveToken);
    }

    public bool CanDragFrom(int index)
    {
        if ((index < _selectedOptions.Count) && index >= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Selected rows come out checked and enabled. A group whose options are all selected gets no
    /// header, and each dictionary key becomes a header name.
    /// </summary>
    public IEnumerable<IListItem> BuildListItems(IReadOnlyDictionary<string, HashSet<MapQuickMenuOption>> availableOptions)
    {
        foreach (var option in _selectedOptions)
        {
            yield return BuildListItem(option, true, true);
        }

        // Once five are selected, the remaining unselected rows are shown disabled.
        bool canSelect = _selectedOptions.Count < SELECT_LIMIT;

        foreach (var optionsGroup in availableOptions)
        {
            if (!optionsGroup.Value.All(c => _selectedOptions.Contains(c)))
            {
                yield return new HeaderListItem { Name = optionsGroup.Key };

                foreach (var option in optionsGroup.Value)
                {
                    if (!_selectedOptions.Contains(option))
                    {
                        yield return BuildListItem(option, false, canSelect);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The VIP badge appears only when the option has a placement and the membership service
    /// reports that placement as advertisable.
    /// </summary>
    public MapQuickActionListItem BuildListItem(MapQuickMenuOption option,
                                                bool isSelected,
                                                bool canSelect)
    {
        var item = new MapQuickActionListItem
        {
            Id = option.ToString(),
            Name = option.GetTitle(),
            Subtitle = option.GetDescription(),
            Image = option.GetImageName(),
            ShowVipBadge = option.GetPlacement() is { } placement
                       && _membershipLevelService.IsAdvertisable(placement),
            Option = option,
            IsSelected = isSelected,
            IsSelectionEnabled = canSelect,
            ShouldTint = option.ShouldTintIcon(),
            ShouldFill = option.ShouldFillIcon()
        };

        return item;
    }

    /// <summary>
    /// Headers and other non-action items are ignored; toggling and rebuilding run inside
    /// ExecuteProtected.
    /// </summary>
    private Task OnItemSelectedAsync(IListItem arg)
        => ExecuteProtected(async () =>
        {
            if (arg is not MapQuickActionListItem listItem)
            {
                return;
            }

            ToggleOption(listItem.Option);

            await RebuildList();
        });

    private void ToggleOption(MapQuickMenuOption option)
    {
        // The copy is edited and then replaces the field, so the old set is never modified.
        var newOptions = _selectedOptions.ToHashSet();

        if (newOptions.Contains(option))
        {
            newOptions.Remove(option);

            // Raised only when an option is deselected, not when one is added.
            SelectedItemRemovedInteraction.Raise();
        }
        else
        {
            newOptions.Add(option);
        }

        // Take trims the result to at most SELECT_LIMIT entries in enumeration order.
        _selectedOptions = newOptions.Take(SELECT_LIMIT)
                                     .ToHashSet();
    }

    /// <summary>
    /// Returns a new list, or null when the count is outside the bounds; for example, zero selected
    /// gives null and, if requested, the "At least 1" alert.
    /// </summary>
    public List<MapQuickMenuOption>? GetSelectedItemsIfValid(bool showValidation)
    {
        if (_selectedOptions.Count < SELECT_MIN)
        {
            if (showValidation)
            {
                _coreServices.UserInteraction.LowPriorityAlert($"At least {SELECT_MIN} quick action needs to be selected.",
                                                              AlertLength.Long);
            }

            return null;
        }
        else if (_selectedOptions.Count > SELECT_LIMIT)
        {
            if (showValidation)
            {
                _coreServices.UserInteraction.LowPriorityAlert($"Only {SELECT_LIMIT} quick action can be selected.",
                                                              AlertLength.Long);
            }

            return null;
        }

        return _selectedOptions.ToList();
    }
}
