/*
 * Turns CatchStatsModel results into list item view models carrying badge text, a selection flag
 * and highlight or disabled state. Prepare sets the entity type, which only switches the badge
 * wording between waypoints and catches; it defaults to Catch, so it must run before building
 * items for a waypoint list. ApplyHighlight runs both when items are built and later when
 * highlights change, and reports whether a visible flag flipped. BuildGearItemHeaderIfNeeded adds
 * a category header when consecutive gear models change category, keeping the last gear in
 * caller-owned state.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.CatchStats.Data;

namespace RenvaRex.Core.ViewModels.CatchStats.Helpers;

public interface ICatchStatsListItemsBuilder
{
    public void Prepare(EntityType entityType);
    public ICatchStatsListItem BuildListItem(CatchStatsModel model);
    public ICatchStatsListItem BuildListItem(CatchStatsModel model, bool isSelectionEnabled);
    public ICatchStatsListItem BuildListItem(CatchStatsModel model, CatchStatsHighlights highlights, CatchStatsDimension dimension);
    public IListItem BuildGearItemHeaderIfNeeded(CatchStatsModel model, IStateWithGear state);
    public IListItem BuildHeader(string name);
    public bool ApplyHighlight(CatchStatsHighlights highlights, ICatchStatsListItem item, CatchStatsDimension dimension);
}

public class CatchStatsListItemsBuilder : ICatchStatsListItemsBuilder
{
    private EntityType _entityType = EntityType.Catch;

    private readonly IDistanceConverter _distanceConverter;
    private readonly IPreferences _preferences;

    public CatchStatsListItemsBuilder(IPreferences preferences, IDistanceConverter distanceConverter)
    {
        _distanceConverter = distanceConverter;
        _preferences = preferences;
    }

    public void Prepare(EntityType entityType)
    {
        _entityType = entityType;
    }
    /// <summary>
    /// Picks the item type from the model's runtime type, testing the arms in order. Gear with null
    /// or empty Stores must match before the general gear arm, which therefore yields the buy-now
    /// item only when Stores has at least one entry. A body of water shows a distance only when it
    /// is positive, formatted in the user's preferred unit. Unmatched models get a plain item with
    /// no badge.
    /// </summary>
    public ICatchStatsListItem BuildListItem(CatchStatsModel model)
        => model switch
        {
            FishSpeciesCatchStatsModel m => new FishSpeciesCatchStatsListItem(m) { Badge = GetBadgeText(m) },
            TackleGearCatchStatsModel m when (m.Stores?.Any() != true) => new TackleGearCatchStatsListItem(m) { Badge = GetBadgeText(m) },
            TackleGearCatchStatsModel m => new TackleGearBuyNowCatchStatsListItem(m) { Badge = GetBadgeText(m) },
            WaypointCatchStatsModel m => new WaypointTypeCatchStatsListItem(m) { Badge = GetBadgeText(m) },
            TechniqueCatchStatsModel m => new TechniqueCatchStatsListItem(m) { Badge = GetBadgeText(m) },
            BodyOfWaterCatchStatsModel m => new BodyOfWaterCatchStatsListItem(m)
            {
                Badge = GetBadgeText(m),
                LocationAsString = m.LocationInfo?.ToString(LocationInfo.CountryFormat.Flag, LocationInfo.StateFormat.FullName, addSubLocales: true),
                DistanceAsString = m.Distance is float d && d > 0 ? _distanceConverter.GetString(_preferences.UserPreferences.DistanceUnit.Id, d) + " away":string.Empty
            },
            _ => new CatchStatsListItem(model)
        };
    /// <summary>
    /// Example: HighlightCount 3 and Total 10 in a catch list give "3 out of 10 Catches"; Total 1
    /// with no highlight count gives "1 Catch"; no Total gives null.
    /// </summary>
    private string GetBadgeText(CatchStatsModel model)
    {
        var highlightCount = model.HighlightCount;
        var totalCount = model.Total;
        var type = _entityType == EntityType.Waypoint ? (totalCount > 1 ? Strings.Waypoints : Strings.Waypoint) : (totalCount > 1 ? Strings.Catches : Strings.Catch);
        
        return (highlightCount.HasValue && totalCount.HasValue)
            ? $"{highlightCount} out of {totalCount} {type}"
            : totalCount.HasValue
                ? $"{totalCount} {type}"
                : null;
    }
    public ICatchStatsListItem BuildListItem(CatchStatsModel model, bool isSelectionEnabled)
    {
        var viewModel = BuildListItem(model);
        viewModel.IsSelectionEnabled = isSelectionEnabled;

        return viewModel;
    }

    /// <summary>
    /// Used for paged rows: selection is always enabled, and the current highlights are applied at
    /// once so that new rows match the selection already active.
    /// </summary>
    public ICatchStatsListItem BuildListItem(CatchStatsModel model, CatchStatsHighlights highlights, CatchStatsDimension dimension)
    {
        var viewModel = BuildListItem(model);
        viewModel.IsSelectionEnabled = true;
        ApplyHighlight(highlights, viewModel, dimension);
        return viewModel;
    }
    /// <summary>
    /// Headers group gear only when the models arrive ordered by category. A header is emitted
    /// whenever the category differs from the LastGear in state, including for the first gear
    /// model, when LastGear is null. Non-gear models never update LastGear. Returns null when no
    /// header is needed.
    /// </summary>
    public IListItem BuildGearItemHeaderIfNeeded(CatchStatsModel model, IStateWithGear state)
    {
        if (model is TackleGearCatchStatsModel gear && (state.LastGear?.Category != gear.Category))
        {
            state.LastGear = gear;
            return BuildHeader(TackleGearCategoryModel.FromId(gear!.Category)?.Name ?? string.Empty);
        }

        return null;
    }
    /// <summary>
    /// Names are upper-cased, and the list diff matches headers by this Name.
    /// </summary>
    public IListItem BuildHeader(string name)
        => new CatchStatsHeaderListItem()
        {
            Name = name.ToUpper()
        };
    /// <summary>
    /// Recomputes IsSelected from the current selection for the dimension, and IsDisabled from the
    /// source flag plus the highlighted month. It returns true if either flag differs from its
    /// earlier value, so the caller can refresh only the rows that changed. With month 5
    /// highlighted, an item whose MonthCounts[4] is 0 becomes disabled.
    /// </summary>
    public bool ApplyHighlight(CatchStatsHighlights highlights, ICatchStatsListItem item, CatchStatsDimension dimension)
    {
        var disabled = item.IsDisabled;
        var selected = item.IsSelected;

        item.IsSelected = IsIdHightlighted(highlights, item, dimension);

        // Resetting from the source flag first means that clearing the month highlight re-enables
        // the items the month had disabled.
        item.IsDisabled = item.IsDisabledFromSource;
        if (highlights.Month is int month)
        {
            item.IsDisabled |= !IsMonthHighlighted(item, month);
        }

        return disabled != item.IsDisabled || selected != item.IsSelected;
    }

    /// <summary>
    /// MonthCounts is indexed zero-based by month; a null list, or a month past its end, counts as
    /// not highlighted and so disables the item.
    /// </summary>
    private bool IsMonthHighlighted(ICatchStatsListItem item, int month)
    {
        if (item.MonthCounts is null)
        {
            return false;
        }

        return item.MonthCounts.ElementAtOrDefault(month - 1) > 0;
    }
    private bool IsIdHightlighted(CatchStatsHighlights highlights, ICatchStatsListItem item, CatchStatsDimension dimension) => highlights.SelectionPerDimension(dimension)?.Id == item.Id;
}
