using System.Globalization;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Waypoints;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Galleries.Components;
using RenvaRex.Core.ViewModels.Galleries.Data;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;

namespace RenvaRex.Core.ViewModels.Waypoints.Components;

/// <summary>
/// Builds waypoint rows: the name, the type with its icon, the creation date and the place with
/// the distance. Saved waypoints get a section header where their group changes.
/// </summary>
public class WaypointsListBuilder : IWaypointsListBuilder
{
    private readonly IPreferences _preferences;
    private readonly IDistanceConverter _distanceConverter;

    public WaypointsListBuilder(IPreferences preferences, IDistanceConverter distanceConverter)
    {
        _preferences = preferences;
        _distanceConverter = distanceConverter;
    }

    /// <summary>
    /// An import row starts selected, so an import takes every waypoint of the file unless the user
    /// leaves some out. Its second line is the position.
    /// </summary>
    public IListItem Build(WaypointPostPayload item, IWaypointsListBuilder.ActionsBag actionsBag)
        => BuildImport(item, true).WithActions(actionsBag);

    public IListItem Build(WaypointSummary item, bool isSelectable, IWaypointsListBuilder.ActionsBag actionsBag)
        => new WaypointListItem
        {
            SourceItem = item,
            Id = item.Id,
            Type = item.WaypointType.GetEntityType(),
            WaypointType = item.WaypointType,
            Name = item.Name,
            Subtitle = FormatDate(item.CreateDate),
            ThirdLine = FormatPlace(item),
            WaypointTypeName = item.WaypointType.GetName(),
            WaypointTypeIcon = new Media { MediaUri = item.WaypointType.GetPhotoName() },
            IsPrivate = item.IsPrivate,
            IsSelectionEnabled = isSelectable,
        }.WithActions(actionsBag);

    /// <summary>
    /// isSelected (may be null) is asked once per row; a trailing loading row stands for the next
    /// page until the state marks the last one.
    /// </summary>
    public IEnumerable<IListItem> BuildSortableList(IEnumerable<WaypointSummary> items, bool isSelectable, Func<bool> isSelected, IStateWithHeader state, EntityGroupBy groupBy, IWaypointsListBuilder.ActionsBag actionsBag)
    {
        foreach (var waypoint in items ?? Enumerable.Empty<WaypointSummary>())
        {
            var title = GetSectionTitle(waypoint, groupBy);
            if (title != null && title != state.CurrentSectionHeaderTitle)
            {
                state.CurrentSectionHeaderTitle = title;
                yield return new HeaderListItem { Name = title };
            }

            var item = (WaypointListItem)Build(waypoint, isSelectable, actionsBag);
            item.IsSelected = isSelectable && (isSelected?.Invoke() ?? false);
            yield return item;
        }

        if (!state.ExecutionEnded)
        {
            yield return new LoadingIndicatorListItem();
        }
    }

    /// <summary>
    /// Rows of waypoints still being imported: no actions, and not selectable.
    /// </summary>
    public IEnumerable<IListItem> BuildImportsList(IEnumerable<WaypointPostPayload> imports)
        => (imports ?? Enumerable.Empty<WaypointPostPayload>())
            .Select(i => (IListItem)BuildImport(i, false))
            .ToList();

    private WaypointImportListItem BuildImport(WaypointPostPayload item, bool isSelectable)
        => new WaypointImportListItem
        {
            SourceItem = item,
            Id = item.Id,
            Type = item.WaypointType.GetEntityType(),
            WaypointType = item.WaypointType,
            Name = item.Name,
            Subtitle = string.Format(CultureInfo.InvariantCulture, "{0:0.#####}, {1:0.#####}", item.Latitude, item.Longitude),
            ThirdLine = item.Notes,
            WaypointTypeName = item.WaypointType.GetName(),
            WaypointTypeIcon = new Media { MediaUri = item.WaypointType.GetPhotoName() },
            IsPrivate = true,
            IsSelectionEnabled = isSelectable,
            IsSelected = isSelectable,
        };

    /// <summary>
    /// Date: month and year of creation; Alphabetic: the first letter; Type: the type name;
    /// Location: the place. Closest has no sections.
    /// </summary>
    private string GetSectionTitle(WaypointSummary waypoint, EntityGroupBy groupBy) => groupBy switch
    {
        EntityGroupBy.Date => waypoint.CreateDate.ToDateTimeLocal()?.ToString("MMMM yyyy", CultureInfo.CurrentCulture),
        EntityGroupBy.Alphabetic => string.IsNullOrEmpty(waypoint.Name) ? "#" : waypoint.Name.Substring(0, 1).ToUpperInvariant(),
        EntityGroupBy.Type => waypoint.WaypointType.GetName(),
        EntityGroupBy.Location => string.IsNullOrEmpty(waypoint.LocationName) ? Strings.Unknown : waypoint.LocationName,
        _ => null
    };

    private string FormatDate(long epochSeconds)
        => epochSeconds > 0 ? epochSeconds.ToDateTimeLocal()?.ToDateString(_preferences.UserPreferences.DateFormat.Id) : null;

    /// <summary>
    /// "place • 2.5 km", either part left out when unknown.
    /// </summary>
    private string FormatPlace(WaypointSummary waypoint)
    {
        var distance = waypoint.Distance is double d && d > 0
            ? _distanceConverter.GetString(_preferences.UserPreferences.DistanceUnit.Id, d)
            : null;
        var parts = new[] { waypoint.LocationName, distance }.Where(p => !string.IsNullOrEmpty(p));
        return string.Join(" • ", parts);
    }
}
