using System.Collections.Generic;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.ViewModels.Components.Map;
using RenvaRex.Core.ViewModels.GeoLocation.Components;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.ViewModels.Components
{
    /// <summary>
    /// The map part of a screen: what the map view shows (position, items, layers, settings) and
    /// the commands the view calls back when the user acts on the map.
    /// </summary>
    public interface IFAMapViewModelComponent
    {
        MapPosition MapPosition { get; }
        MapRootPosition RootPosition { get; }
        Heading Heading { get; }
        bool ShouldFollowHeading { get; }
        /// <summary>
        /// Items added since the view last read them.
        /// </summary>
        IEnumerable<MapItem> NewMapItems { get; }
        IEnumerable<MapLayerType> Layers { get; }
        ZoomSettings ZoomSettings { get; }
        TilesSettings TilesSettings { get; }
        float? MinZoom { get; }
        float? MaxZoom { get; }
        bool CanZoom { get; set; }
        bool CanSelectItems { get; }
        bool CanEditCurrentLocationCoordinates { get; }
        bool CanShowCurrentLocationCoordinates { get; }
        bool ShowRootLocationAvailableNavigator { get; }
        bool ShowMapTypeSelector { get; }
        string PositionAsString { get; }
        bool MyPostsOnly { get; }
        bool IsDiagnosticsActive { get; }
        bool IsDiagnosticsNoLocalCacheActive { get; }
        FAMapInitializationStatus InitializationStatus { get; }
        /// <summary>
        /// Corners of the box around the current items; null when there are none.
        /// </summary>
        Coordinate SoutwestPointCurrentMapItems { get; }
        Coordinate NorthEastPointCurrentMapItems { get; }

        IMapTypeViewModelComponent MapTypeViewModelComponent { get; }
        IMembershipLevelViewModelComponent MembershipLevelViewModelComponent { get; }

        IMvxInteraction ClearMapItemsInteraction { get; }
        IMvxInteraction<MapItem> DeleteMapItemInteraction { get; }
        IMvxInteraction<MapItem> ToggleMapItemSelectionInteraction { get; }
        IMvxInteraction<(Coordinate TopLeft, Coordinate BottomRight)> ZoomToRegionInteraction { get; }
        IMvxInteraction EnableMapTilesInteraction { get; }
        IMvxInteraction DisableMapTilesInteraction { get; }

        IMvxCommand<MapTilesCoordinates> LoadTilesPointsCommand { get; }
        IMvxCommand<bool> MapWillMoveCommand { get; }
        IMvxCommand<MapMovement> MapMovedCommand { get; }
        IMvxCommand<string> SelectMapItemCommand { get; }
        IMvxCommand<MapClick> MapClickedCommand { get; }
        IMvxCommand<MapClick> MapLongClickCommand { get; }
        IMvxCommand ShowCurrentCoordinatesCommand { get; }
        IMvxCommand MoveToRootLocationCommand { get; }
        IMvxCommand EnsureInitializedCommand { get; }

        void ClearMapItems();

        /// <summary>
        /// The region the camera last settled on; null before the first move.
        /// </summary>
        MapRegion CurrentMapRegion { get; }

        /// <summary>
        /// Called after each camera move, once the items of the new region have been asked for.
        /// </summary>
        Func<MapMovement, Task> OnMapMoved { get; set; }

        /// <summary>
        /// Called with the item the user tapped on the map.
        /// </summary>
        Func<MapItem, Task> OnMapItemSelected { get; set; }

        /// <summary>
        /// The producer gives the settings the items are loaded with (read on every load); the token
        /// ends the component's work with its screen.
        /// </summary>
        void Initialize(Func<MapDataSettings> mapDataSettingsProducer, CancellationToken aliveToken);

        /// <summary>
        /// Clears the map and loads the items of the current region again, e.g. after the pins or
        /// layers changed.
        /// </summary>
        Task ReloadMapItemsAsync();

        /// <summary>
        /// Moves the camera onto the coordinates, keeping the zoom.
        /// </summary>
        void MoveTo(Coordinate coordinates);
    }
}
