/*
 * Shows analytics for one page, group or user over a date range the user picks. Prepare stores the
 * entity, then Initialize, refresh, reload and a range change all run LoadDataAsync with the range
 * built from RangeType. Each load cancels the one before it through a token source linked to
 * AliveToken. Page and group loads replace the list wholesale. A user load first shows loading
 * rows, then fills them in place from a single response.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Insights;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Insights.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Insights;

/// <summary>
/// Analytics of a user, group or page over a chosen date range, shown as a list built by
/// IInsightsDataTransform. Changing the range reloads the list.
/// </summary>
public class InsightsViewModel : BaseViewModel, IMvxViewModel<InsightsViewModel.Parameters>
{
    private readonly IInsightsService _insightsService;
    private readonly IInsightsDataTransform _dataTransform;

    /// <summary>
    /// Token source of the load now running, kept so the next load or view destruction can cancel
    /// it.
    /// </summary>
    private CancellationTokenSource _loadTokenSource;
    private string _entityId;
    private EntityType _entityType;
    private InsightsRangeType _rangeType;
    /// <summary>
    /// The custom start and end are kept between selections so the date pickers reopen at the last
    /// choice.
    /// </summary>
    private DateTime? _customStart;
    private DateTime? _customEnd;
    private bool _isLoading;

    public InsightsViewModel(ICoreServices coreServices, IInsightsService insightsService, IInsightsDataTransform dataTransform)
        : base(coreServices)
    {
        _insightsService = insightsService;
        _dataTransform = dataTransform;

        ViewName = Strings.Common_ViewInsights;
        ShouldTrackScreenView = true;

        SelectRangeCommand = new FAMvxAsyncCommand(SelectRangeAsync);
    }

    public FAObservableCollection<InsightsListItem> Items { get; } = new();

    public IMvxAsyncCommand SelectRangeCommand { get; }

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public InsightsRangeType RangeType
    {
        get => _rangeType;
        private set => SetProperty(ref _rangeType, value);
    }

    /// <summary>
    /// Runs before Initialize, so the entity is known before the first load. The screen is tracked
    /// as, for example, "Insights - Page".
    /// </summary>
    public void Prepare(Parameters parameter)
    {
        _entityId = parameter.EntityId;
        _entityType = parameter.EntityType;
        ViewNameForScreenTracking = $"Insights - {_entityType}";
    }

    public override async Task Initialize()
    {
        await base.Initialize();
        await ExecuteProtected(LoadDataAsync);
    }

    /// <summary>
    /// Refresh and reload both run a full load of the current range.
    /// </summary>
    protected override Task RefreshAsync() => LoadDataAsync();

    protected override Task ReloadAsync() => LoadDataAsync();

    /// <summary>
    /// Loads the analytics for the current range; a newer load cancels the one still running.
    /// </summary>
    protected override async Task LoadDataAsync()
    {
        // Cancelling first stops an older load from overwriting the list. Linking to AliveToken
        // also stops the load when the view model goes away.
        _loadTokenSource?.Cancel();
        _loadTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
        var token = _loadTokenSource.Token;
        var range = BuildRange();

        IsLoading = true;
        try
        {
            // Any entity type other than Page or Group is loaded as a user.
            switch (_entityType)
            {
                case EntityType.Page:
                    var page = await _insightsService.GetPageAnalytics(_entityId, range, token);
                    await Items.SwitchToAsync(_dataTransform.BuildItems(page), token);
                    break;
                case EntityType.Group:
                    var group = await _insightsService.GetGroupAnalytics(_entityId, range, token);
                    await Items.SwitchToAsync(_dataTransform.BuildItems(group), token);
                    break;
                default:
                    // User analytics arrive in one call but show loading rows first, as they are
                    // the slowest to compute.
                    await Items.SwitchToAsync(_dataTransform.BuildUserAnalyticsLoadingItems(), token);
                    // All flags are requested, so every user row is filled and the social tap rows
                    // can be appended.
                    var flags = ProfileAnalyticFlags.All;
                    var user = await _insightsService.GetUserAnalytics(_entityId, range, flags, token);
                    await _dataTransform.BuildAndUpdateItems(user, flags, Items, token);
                    break;
            }
        }
        catch (OperationCanceledException) when (token.IsCancellationRequested)
        {
        }
        finally
        {
            // A cancelled load leaves IsLoading alone, because the newer load that cancelled it
            // set it to true and clears it itself. For example, when load B cancels load A, A's
            // finally skips this step and B resets the flag when it finishes.
            if (!token.IsCancellationRequested)
            {
                IsLoading = false;
            }
        }
    }

    private async Task SelectRangeAsync()
    {
        // The current range is preselected. A dismissed picker returns a null selection or Id, and
        // the range stays unchanged.
        var selection = await SelectEnum<InsightsRangeType>((int)RangeType, Strings.Common_ViewInsights);
        if (selection?.Id == null)
        {
            return;
        }

        var rangeType = (InsightsRangeType)selection.Id.Value;
        // A custom range asks for a start date up to today, then an end date between that start
        // and today. Dismissing either picker keeps the previous range and dates.
        if (rangeType == InsightsRangeType.CustomDate)
        {
            var start = await SelectDateAsync(selection.DisplayName, _customStart ?? DateTime.Today, maxDate: DateTime.Today);
            if (start == null)
            {
                return;
            }

            var end = await SelectDateAsync(selection.DisplayName, _customEnd ?? DateTime.Today, start, DateTime.Today);
            if (end == null)
            {
                return;
            }

            // Only the date parts are kept, at midnight. BuildRange extends the end to the last
            // second of that day.
            _customStart = start.Value.Date;
            _customEnd = end.Value.Date;
        }

        // RangeType changes only after every picker was confirmed.
        RangeType = rangeType;
        await ExecuteProtected(LoadDataAsync);
    }

    /// <summary>
    /// Open-ended ranges run up to now; a custom range includes the whole end day.
    /// </summary>
    private InsightsDateRange BuildRange()
    {
        // Today is local midnight. ThisWeek goes back to Monday: on a Sunday, DayOfWeek 0 gives
        // (0+6)%7 = 6 days back, and on a Wednesday, 3 gives 2 days back. A custom end of the 10th
        // becomes the 10th at 23:59:59. Any other range type sends a range with neither bound set.
        var today = DateTime.Today;
        return RangeType switch
        {
            InsightsRangeType.Today => new InsightsDateRange { StartsOn = today },
            InsightsRangeType.ThisWeek => new InsightsDateRange { StartsOn = today.AddDays(-(((int)today.DayOfWeek + 6) % 7)) },
            InsightsRangeType.ThisMonth => new InsightsDateRange { StartsOn = new DateTime(today.Year, today.Month, 1) },
            InsightsRangeType.CustomDate => new InsightsDateRange { StartsOn = _customStart, EndsOn = _customEnd?.AddDays(1).AddSeconds(-1) },
            _ => new InsightsDateRange(),
        };
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        // Pending loads are cancelled only when the view is finishing, not when it is destroyed to
        // be recreated.
        if (viewFinishing)
        {
            _loadTokenSource?.Cancel();
        }
    }

    public class Parameters
    {
        public string EntityId { get; set; }
        public EntityType EntityType { get; set; }
    }
}
