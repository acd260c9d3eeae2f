/*
 * A selectable row of the saved-waypoints list, keeping the WaypointSummary next to the texts,
 * type icon and tags it displays. Its members match the import row and differ only in the type of
 * SourceItem. Only IsSelected notifies bindings when it changes; the rest are plain
 * auto-properties.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Lists.Items.Posts;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;
using RenvaRex.Core.ViewModels.Groups.Utils;

namespace RenvaRex.Core.ViewModels.Galleries.Data;

/// <summary>
/// A saved waypoint row of the waypoints list; SourceItem is the waypoint it shows.
/// </summary>
public class WaypointListItem : MvxNotifyPropertyChanged, IWaypointListItem, ISelectableListItem, IId, IDetailsNavigationListItem
{
    /// <summary>
    /// The backing field for IsSelected; SetProperty skips notification when the new value equals
    /// the current one.
    /// </summary>
    private bool _isSelected;

    public WaypointSummary SourceItem { get; set; }

    public string Id { get; set; }

    public EntityType Type { get; set; }

    public WaypointType WaypointType { get; set; }

    public AttributedText Name { get; set; }

    public string Subtitle { get; set; }

    public string? ThirdLine { get; set; }

    public string? WaypointTypeName { get; set; }

    public Media? WaypointTypeIcon { get; set; }

    public IReadOnlyList<TagListItem>? Tags { get; set; }

    public bool IsPrivate { get; set; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    /// <summary>
    /// Kept apart from IsSelected; setting IsSelected doesn't check it.
    /// </summary>
    public bool IsSelectionEnabled { get; set; }

    /// <summary>
    /// Assigned from outside and null until then; the same holds for ShowContextMenuCommand.
    /// </summary>
    public IMvxCommand<IListItem> ShowDetailsCommand { get; set; }

    public IMvxCommand<IListItem> ShowContextMenuCommand { get; set; }
}
