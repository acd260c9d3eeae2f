/*
 * Builds the two button lists shown beside the discover map and keeps them in sync with the map
 * view model's state. After Initialize stores the view model, CreateToolbars runs the lazy left
 * and right item generators and publishes each list only if it differs from the one already held.
 * The generators turn menu options into toolbar items through CreateToolbarItem, which wires each
 * option to a command on the view model. Several items take their appearance as a delegate, so
 * their tint, indicators or visibility come from view-model state read when the delegate runs.
 * ToolbarBy finds a built item again by the option's name.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Maps;
using RenvaRex.Core.ViewModels.Maps.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public class DiscoverMapQuickActionsViewModelComponent : BaseViewModelComponent, IDiscoverMapQuickActionsViewModelComponent, IMapQuickActionsViewModelComponent
{
    /// <summary>
    /// Used only when deciding whether a VIP-restricted option gets its VIP-only styling.
    /// </summary>
    private readonly IMembershipLevelService _membershipService;
    /// <summary>
    /// Backing fields for the published lists; null until CreateToolbars first runs.
    /// </summary>
    private IReadOnlyList<MapToolbarItem> _leftToolbarItems;
    private IReadOnlyList<MapToolbarItem> _rightToolbarItems;

    /// <summary>
    /// Source of every command and state flag the items read; set by Initialize and read again each
    /// time an appearance delegate or command runs.
    /// </summary>
    private DiscoverMapViewModel _viewModel;

    /// <summary>
    /// Setters go through SetProperty so bound views are notified; CreateToolbars assigns them only
    /// when the content changed.
    /// </summary>
    public IReadOnlyList<MapToolbarItem> LeftToolbarItems
    {
        get => _leftToolbarItems;
        set => SetProperty(ref _leftToolbarItems, value);
    }

    public IReadOnlyList<MapToolbarItem> RightToolbarItems
    {
        get => _rightToolbarItems;
        set => SetProperty(ref _rightToolbarItems, value);
    }

    public DiscoverMapQuickActionsViewModelComponent(ICoreServices coreServices, IMembershipLevelService membershipService) : base(coreServices)
    {
        _membershipService = membershipService;
    }

    /// <summary>
    /// Must run before CreateToolbars, since both generators and most item factories dereference
    /// _viewModel and would throw a NullReferenceException otherwise.
    /// </summary>
    public void Initialize(DiscoverMapViewModel viewModel)
    {
        _viewModel = viewModel;
    }

    /// <summary>
    /// Can be called repeatedly to rebuild both toolbars after view-model settings change.
    /// </summary>
    public void CreateToolbars()
    {
        // ToList forces the lazy iterators to run now, so every item is created against the
        // current settings before comparison.
        var leftItems = CreateLeftToolbarItems().ToList();
        var rightItems = CreateRightToolbarItems().ToList();

        // Skipping assignment when nothing changed avoids a property-changed notification and a
        // needless rebuild of the bound view.
        if (HadAnUpdate(LeftToolbarItems, leftItems))
        {
            LeftToolbarItems = leftItems;
        }

        if (HadAnUpdate(RightToolbarItems, rightItems))
        {
            RightToolbarItems = rightItems;
        }
    }

    /// <summary>
    /// Returns true when the lists should be treated as different; the item comparison relies on
    /// MapToolbarItem's Equals overload that takes an object.
    /// </summary>
    private bool HadAnUpdate(IReadOnlyList<MapToolbarItem> a, IReadOnlyList<MapToolbarItem> b)
    {
        // A null list, such as the unset property on the first call, or a change in length counts
        // as an update without comparing items; a list going from 4 to 5 items returns true at
        // once.
        if (a is null || b is null || a.Count != b.Count)
            return true;

        for (var i = 0; i < a.Count; i++)
        {
            // Items are compared position by position, so the same items in a new order also count
            // as an update.
            if (!a[i].Equals((object)b[i]))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Item ids are the option's enum name, so looking up ZoomIn matches the item whose Id is
    /// "ZoomIn".
    /// </summary>
    public MapToolbarItem ToolbarBy(MapQuickMenuOption option)
    {
        var id = option.ToString();

        // The right list is searched first, then the left; the result is null when neither list
        // has been built or no id matches.
        return _rightToolbarItems?.FirstOrDefault(x => x.Id == id) ?? _leftToolbarItems?.FirstOrDefault(x => x.Id == id);
    }

    /// <summary>
    /// Left column: search, layers, and, when enabled in settings, the fixed intel button in the
    /// bottom section.
    /// </summary>
    protected virtual IEnumerable<MapToolbarItem> CreateLeftToolbarItems()
    {
        yield return new MapToolbarItem("search_icon", "")
        {
            Id = "search",
            Behaviour = new MapToolbarItemBehaviour(MapToolbarItemPriority.HideIfNeeded),
            Command = _viewModel.ShowSearchCommand
        };

        // The layers red indicator follows HasAnyFilterApplied at the moment the delegate runs,
        // not at the moment the item was created.
        Func<MapToolbarItemAppearance> layersAppearance = () => new MapToolbarItemAppearance
        {
            Image = "map_layers",
            Style = new MapToolbarItemStyle
            {
                ShowRedIndicator = _viewModel.HasAnyFilterApplied
            }
        };

        yield return new MapToolbarItem(layersAppearance)
        {
            Id = "layers",
            Behaviour = new MapToolbarItemBehaviour { PriorityOrder = MapToolbarItemPriority.AlwaysVisible },
            Command = _viewModel.ShowSettingsCommand
        };


        // The left toolbar holds the fixed intel variant, which CreateToolbarItem handles in the
        // same case as the regular intel option.
        if (_viewModel.MapToolsSettings.ShowIntelButton)
        {
            var intelBehaviour = new MapToolbarItemBehaviour(MapToolbarSection.BottomSection, MapToolbarItemPriority.CollapseIfNeeded);
            yield return CreateToolbarItem(MapQuickMenuOption.FeatureIntelFixed, intelBehaviour);
        }
    }

    /// <summary>
    /// Right column: the map-tools item and the configured quick actions share one group, followed
    /// by optional zoom buttons and the north and location buttons in the bottom section.
    /// </summary>
    protected virtual IEnumerable<MapToolbarItem> CreateRightToolbarItems()
    {
        // The group can collapse and expand only when there is more than one quick action; with 2
        // actions Count() returns 2 and the flag is true, with 1 it is false.
        var rightGroup = new MapToolbarGroup
        {
            Id = "right_group",
            IsCollapsableAndExpadable = _viewModel.MapToolsSettings.AvailableQuickActions.Count() > 1
        };

        // The map-tools item is AlwaysVisible, while the quick actions after it share the group
        // with CollapseIfNeeded priority.
        yield return CreateToolbarItem(MapQuickMenuOption.FeatureMapTools, new MapToolbarItemBehaviour(rightGroup, MapToolbarItemPriority.AlwaysVisible));

        var rightQuickActionsBehaviour = new MapToolbarItemBehaviour(rightGroup, MapToolbarItemPriority.CollapseIfNeeded);
        // All quick actions reuse one behaviour instance, so they share the same group and
        // priority.
        foreach (var option in _viewModel.MapToolsSettings.AvailableQuickActions)
        {
            var item = CreateToolbarItem(option, rightQuickActionsBehaviour);

            // CreateToolbarItem returns null for options it does not build, such as the weather
            // timeline options or unmatched values, and those are dropped here.
            if (item is not null)
                yield return item;
        }

        // Zoom buttons need both the map component's CanZoom and the ShowZoom setting; if either
        // is false, neither button is added.
        if (_viewModel.MapViewModelComponent.CanZoom && _viewModel.MapToolsSettings.ShowZoom)
        {
            var zoomBehaviour = new MapToolbarItemBehaviour(MapToolbarSection.BottomSection, MapToolbarItemPriority.HideIfNeeded);
            yield return CreateToolbarItem(MapQuickMenuOption.ZoomIn, zoomBehaviour);
            yield return CreateToolbarItem(MapQuickMenuOption.ZoomOut, zoomBehaviour);
        }

        // North and current-location are always added last and share one bottom-section behaviour.
        var locationBehaviour = new MapToolbarItemBehaviour(MapToolbarSection.BottomSection, MapToolbarItemPriority.CollapseIfNeeded);
        yield return CreateToolbarItem(MapQuickMenuOption.PointNorth, locationBehaviour);
        yield return CreateToolbarItem(MapQuickMenuOption.CurrentLocation, locationBehaviour);
    }

    /// <summary>
    /// Maps one menu option to a toolbar item with the given behaviour, returning null when the
    /// option has no item.
    /// </summary>
    protected virtual MapToolbarItem CreateToolbarItem(MapQuickMenuOption option, MapToolbarItemBehaviour behaviour)
    {
        // Used only by ZoomIn; the other cases set their own style or none.
        var style = new MapToolbarItemStyle { ShowDivider = true };

        switch (option)
        {
            // Both intel options build the same item. The tint checks IsShowingLocalIntel first,
            // then CanShowLocalIntel, so an intel view that is showing gets the first colour even
            // if CanShowLocalIntel is false.
            case MapQuickMenuOption.FeatureIntel:
            case MapQuickMenuOption.FeatureIntelFixed:
                return new MapToolbarItem(() => new MapToolbarItemAppearance
                {
                    Image = option.GetImageName(),
                    Label = option.GetTitle(),
                    Style = new MapToolbarItemStyle()
                    {
                        TintColor = _viewModel.IsShowingLocalIntel
                        ? FAColorResolved.FromRGB(7, 129, 158)
                        : _viewModel.CanShowLocalIntel ? MapToolbarItemStyle.DefaultTint : FAColorResolved.FromRGB(124, 124, 124)
                    }
                })
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.ShowLocalIntelCommand

                };



            // Both weather timeline options deliberately produce no item, so callers filter them
            // out.
            case MapQuickMenuOption.WeatherTimelineFixed:
                return default;

            case MapQuickMenuOption.ToolWeatherTimeline:
                return default;


            case MapQuickMenuOption.CurrentLocation:
                return new MapToolbarItem(imageName: option.GetImageName())
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.MyLocationClickCommand
                };

            // Unlike ZoomOut, ZoomIn passes the divider style and a null label.
            case MapQuickMenuOption.ZoomIn:
                return new MapToolbarItem(option.GetImageName(), null, style)
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.ZoomInCommand
                };

            case MapQuickMenuOption.ZoomOut:
                return new MapToolbarItem(imageName: option.GetImageName())
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.ZoomOutCommand
                };

            // The red indicator shows when the active map mode has user changes.
            case MapQuickMenuOption.MapModes:
                return new MapToolbarItem(() => new MapToolbarItemAppearance
                {
                    Image = option.GetImageName(),
                    Label = null,
                    Style = new MapToolbarItemStyle()
                    {
                        ShowDivider = true,
                        ShowRedIndicator = _viewModel.MapModesSettings.ActiveMapMode.HasUserChanges
                    }
                })
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.ShowMapModesCommand

                };

            // Visible when the camera bearing is strictly between 2 and 358, or in rotate compass
            // mode. For example, bearing 1 or 359 hides it unless rotating, while 10 shows it. A
            // missing map component falls back to a default camera's bearing.
            case MapQuickMenuOption.PointNorth:
                return new MapToolbarItem(() => new MapToolbarItemAppearance
                {
                    Image = option.GetImageName(),
                    Style = new MapToolbarItemStyle { ShouldTint = false },
                    IsVisible = (_viewModel.MapViewModelComponent?.MapPosition ?? new NativeCores.FACamera()).Bearing is > 2 and < 358 || _viewModel.CompassMode == CompassMode.Rotate
                })
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.PointNorthCommand

                };

            case MapQuickMenuOption.FeatureMapTools:
                return new MapToolbarItem(imageName: option.GetImageName(), label: string.Empty)
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.ShowToolsCommand
                };

            case MapQuickMenuOption.FeatureForecast:
                return new MapToolbarItem(imageName: option.GetImageName(), label: option.GetTitle())
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.ShowForecastCommand
                };

            case MapQuickMenuOption.ToolMissingPointOfInterest:
                return new MapToolbarItem(imageName: option.GetImageName(), label: option.GetTitle())
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.AddMissingPointOfInterestCommand
                };

            // The command passes the negation of the current setting, so ShowCompass true requests
            // hiding the compass and false requests showing it.
            case MapQuickMenuOption.ToolCompass:
                return new MapToolbarItem(imageName: option.GetImageName(), label: option.GetTitle())
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = new FAMvxCommand(() => _viewModel.CompassVisiblityToggle(!_viewModel.MapToolsSettings.ShowCompass))
                };

            // IsVipOnly is true only when the option is VIP-flagged, its feature is not enabled
            // for the member, and its placement is advertisable; the same rule is used for entity
            // and layer options below.
            case MapQuickMenuOption.ToolAddWaypoints:
                return new MapToolbarItem(() => new MapToolbarItemAppearance
                {
                    Image = option.GetImageName(),
                    Label = option.GetTitle(),
                    Style = new MapToolbarItemStyle
                    {
                        IsVipOnly = option.IsVipOnly()
                            ? (!_membershipService.IsEnabled(option.GetFeature().Value) && _membershipService.IsAdvertisable(option.GetPlacement().Value))
                            : false
                    }
                })
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = new FAMvxCommand(_viewModel.TriggerAddWaypointInteraction)
                };

            case MapQuickMenuOption.ToolMeasure:
                return new MapToolbarItem(imageName: option.GetImageName(), label: option.GetTitle())
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = new FAMvxCommand(_viewModel.StartMeasure)
                };

            case MapQuickMenuOption.ToolShareCoordinates:
                return new MapToolbarItem(imageName: option.GetImageName(), label: option.GetTitle())
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = new FAMvxCommand(_viewModel.ShareCoordinates)
                };

            case MapQuickMenuOption.QuickActions:
                return new MapToolbarItem(imageName: option.GetImageName(), label: option.GetTitle())
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.ShowQuickActionsCommand
                };

            // The tint shows whether the discovery panel is visible; the waypoints-list case below
            // follows the same pattern with its own panel.
            case MapQuickMenuOption.ToolDiscovery:
                return new MapToolbarItem(() => new MapToolbarItemAppearance
                {
                    Image = option.GetImageName(),
                    Label = option.GetTitle(),
                    Style = new MapToolbarItemStyle
                    {
                        TintColor = _viewModel.DiscoveryViewModelComponent.IsVisible ? FAColorResolved.FromRGB(7, 129, 158) : MapToolbarItemStyle.DefaultTint
                    }
                })
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.ShowDiscoveryToggleCommand
                };

            case MapQuickMenuOption.ToolWaypointsList:
                return new MapToolbarItem(() => new MapToolbarItemAppearance
                {
                    Image = option.GetImageName(),
                    Label = option.GetTitle(),
                    Style = new MapToolbarItemStyle
                    {
                        TintColor = _viewModel.WaypointsListDisplay.IsVisible ? FAColorResolved.FromRGB(7, 129, 158) : MapToolbarItemStyle.DefaultTint
                    }
                })
                {
                    Id = option.ToString(),
                    Behaviour = behaviour,
                    Command = _viewModel.ShowWaypointsListToggleCommand
                };

            // Options without an explicit case are tried against two numeric id ranges, and
            // anything outside both falls through to null.
            default:
                // Options from 30000 up to but not including 31000 are converted with
                // AsEntityType; a value such as 30005 takes this branch and yields no item if the
                // conversion returns null.
                if ((int)option >= 30000 && (int)option < 31000)
                {
                    var entityType = option.AsEntityType();
                    if (entityType is not null)
                    {
                        return new MapToolbarItem(() => new MapToolbarItemAppearance
                        {
                            Image = option.GetImageName(),
                            Label = option.GetTitle(),
                            Style = new MapToolbarItemStyle
                            {
                                ShouldTint = option.ShouldTintIcon(),
                                ShouldFill = option.ShouldFillIcon(),
                                IsVipOnly = option.IsVipOnly()
                                            ? (!_membershipService.IsEnabled(option.GetFeature().Value) && _membershipService.IsAdvertisable(option.GetPlacement().Value))
                                            : false,
                                ShowRedIndicator = _viewModel.MapDataSettings.HasPin(entityType.Value)
                            }
                        })
                        {
                            // The async command captures this option and entity type, so each item
                            // toggles its own pin.
                            Id = option.ToString(),
                            Behaviour = behaviour,
                            Command = new FAMvxAsyncCommand(() => _viewModel.TogglePinAsync(option, entityType.Value))
                        };
                    }
                }
                else if ((int)option >= 20000 && (int)option < 21000)
                {
                    var mapLayerType = option.AsMapLayerType();
                    if (mapLayerType is not null)
                    {
                        return new MapToolbarItem(() => new MapToolbarItemAppearance
                        {
                            Image = option.GetImageName(),
                            Label = option.GetTitle(),
                            Style = new MapToolbarItemStyle
                            {
                                ShouldTint = option.ShouldTintIcon(),
                                ShouldFill = false,
                                IsVipOnly = option.IsVipOnly()
                                            ? (!_membershipService.IsEnabled(option.GetFeature().Value) && _membershipService.IsAdvertisable(option.GetPlacement().Value))
                                            : false,
                                ShowBorderIndicator = _viewModel.MapDataSettings.HasLayer(mapLayerType.Value)
                            }
                        })
                        {
                            // Each layer item's command captures its own option and layer type, so
                            // it toggles only that layer.
                            Id = option.ToString(),
                            Behaviour = behaviour,
                            Command = new FAMvxAsyncCommand(() => _viewModel.ToggleLayerAsync(option, mapLayerType.Value))
                        };
                    }
                }

                // Reached when a range conversion returns null, leaving the method to return null.
                break;
        }

        return null;
    }
}
