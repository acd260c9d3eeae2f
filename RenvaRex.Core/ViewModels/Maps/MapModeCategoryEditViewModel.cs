/*
 * Lets the user pick one map mode category from all values of the enum and hands the choice back
 * when navigating back. Prepare must run first: it stores the incoming category and builds one
 * item per enum value, flagging the one that matches. Selecting an item clears the previous item's
 * flag, flags the new one and refreshes both rows. Back closes with the current choice, and
 * destroying a finishing view cancels a still-pending close source.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps;

public class MapModeCategoryEditViewModel : BaseViewModel, IMvxViewModel<MapModeCategoryEditViewModel.Parameters, CategoryResult>
{
    private Parameters _parameters;
    private MapModeCategory? _selectedCategory;
    /// <summary>
    /// Tracks the flagged item so ItemSelected can unflag it; null when the incoming category is
    /// null or matches no value.
    /// </summary>
    private MapModeCategoryItemViewModel _selectedCategoryItemViewModel;
  
    public MapModeCategory? SelectedCategory => _selectedCategory;

    public FAObservableCollection<MapModeCategoryItemViewModel> Categories { get; private set; }
    public IMvxCommand<MapModeCategoryItemViewModel> ItemSelectedCommand { get; }

    public TaskCompletionSource<object> CloseCompletionSource { get; set; }

    public class Parameters
    {
        public MapModeCategory? Category { get; set; }
    }

    public MapModeCategoryEditViewModel(ICoreServices coreServices) : base(coreServices)
    {
        ItemSelectedCommand = new FAMvxCommand<MapModeCategoryItemViewModel>(ItemSelected);
    }

    public void Prepare(Parameters parameter)
    {
        _parameters = parameter;
        _selectedCategory = _parameters.Category;

        ViewName = "Category";

        // If Category is null, no value equals it, so no item starts selected.
        var categories = Enum.GetValues<MapModeCategory>().Select(c => new MapModeCategoryItemViewModel()
        {
            Id = c,
            Name = c.GetName(),
            IsSelected = c == _selectedCategory
        }).ToList();
        _selectedCategoryItemViewModel = categories.FirstOrDefault(c => c.IsSelected);
        
        Categories = new FAObservableCollection<MapModeCategoryItemViewModel>(categories);
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        // Only a finishing view cancels, and only while the source is still pending.
        if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted &&
            !CloseCompletionSource.Task.IsFaulted)
        {
            CloseCompletionSource?.TrySetCanceled();
        }

        base.ViewDestroy(viewFinishing);
    }
    
    private void ItemSelected(MapModeCategoryItemViewModel item)
    {
        ExecuteProtected(async () =>
        {
            // Unflag the previous item first so at most one item shows as selected; tapping the
            // same item clears and then sets it again.
            if (_selectedCategoryItemViewModel != null)
            {
                _selectedCategoryItemViewModel.IsSelected = false;

                await Categories.NotifyItemRefreshedAsync(_selectedCategoryItemViewModel, AliveToken);
            }

            item.IsSelected = true;
            _selectedCategoryItemViewModel = item;
            _selectedCategory = item.Id;
            
            await Categories.NotifyItemRefreshedAsync(item, AliveToken);
        });
    }

    protected override async Task<bool> BackAsync()
    {
        // The result carries the last tapped category, or the incoming one if nothing was tapped.
        await NavigationService.Close(this, new CategoryResult()
        {
            Category = _selectedCategory
        });

        return true;
    }
}
