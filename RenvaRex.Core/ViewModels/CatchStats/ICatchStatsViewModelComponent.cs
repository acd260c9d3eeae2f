/*
 * The catch statistics screen component. It takes a parent view model, parameters and a
 * cancellation token through Prepare, and has separate Initialize, filter-change and reset
 * methods. It exposes overview figures, full and small chart data, the current dimension,
 * highlights, list order and the item list. Commands cover reloading, paging, changing filters,
 * order and dimension, and selecting items or months. Interactions are named for expanding the
 * view, moving to the top and showing a tooltip, and loading flags, a message component and a
 * strategy object report state.
 */
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels.CatchStats.Data;
using RenvaRex.Core.ViewModels.CatchStats.Helpers;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Timers.Debouncer;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;
using MvvmCross;
using MvvmCross.ViewModels;
using MvvmCross.Core;

namespace RenvaRex.Core.ViewModels.CatchStats;

public interface ICatchStatsViewModelComponent
{
    /// <summary>
    /// CanLoadFullData is the only settable property in this interface, so it is the one value
    /// callers outside the component can change.
    /// </summary>
    bool CanLoadFullData { get; set; }
    bool HasFiltersApplied { get; }
    bool HasHighlightsAppliedToCurrentDimension { get; }
    bool ShouldDisplayUnableToLoad { get; }
    CatchStatsHighlights Highlights { get; }
    CatchStatsDimension Dimension { get; }
    CatchStatsChartData ChartData { get; }
    CatchStatsChartData SmallChartData { get; }
    string DaysFished { get; }
    string TotalFishCaught { get; }
    string UniqueByDimension { get; }
    CatchStatsOrderBy ListOrder { get; }
    FAObservableCollection<IListItem> Items { get; }
    IMvxAsyncCommand ReloadCommand { get; }
    IMvxAsyncCommand PaginateCommand { get; }
    IMvxAsyncCommand ChangeFiltersCommand { get; }
    IMvxAsyncCommand<CatchStatsOrderBy> ChangeListOrderCommand { get; }
    IMvxAsyncCommand<CatchStatsDimension> ChangeDimensionCommand { get; }
    IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }
    /// <summary>
    /// The command takes a nullable month, so a selection can carry no month value.
    /// </summary>
    IMvxAsyncCommand<int?> MonthSelectedCommand { get;  }
    IMvxCommand UnableToLoadActionCommand { get; }
    ITMvxInteraction ExpandViewInteraction { get; }
    ITMvxInteraction MoveToTopInteraction { get; }

    string CatchesPerEntityListTitle { get; }
    string AlphabeticOrderTitle { get; }
    string DimensionSpeciesTitle { get; }
    string DimensionGearTitle { get; }
    string DimensionWatersTitle { get; }
    string DimensionMethodTitle { get; }

    string CurrentDimensionHeader { get; }
    IMessageViewModelComponent MessageViewModelComponent { get; }
    bool IsLoadingOverview { get; }
    bool IsLoadingListData { get; }
    bool ShowContent { get; }
    bool ShowDimensions { get; }

    /// <summary>
    /// Tooltip and Parameters are types nested in the CatchStatsViewModelComponent class, which
    /// ties this interface to that concrete class.
    /// </summary>
    ITMvxInteraction<CatchStatsViewModelComponent.Tooltip> ShowTooltipInteraction { get; }
    ICatchStatsStrategy Strategy { get; }

    void Prepare(
        IMvxViewModel parent,
        CatchStatsViewModelComponent.Parameters parameter,
        CancellationToken aliveToken);
    Task Initialize();
    Task FiltersChangedAsync();
    Task ParametersResetAsync();
}
