/*
 * Builds the left and right quick-action toolbars for the entity discover map and binds each
 * button to a command or state on the map view model passed to Initialize. Initialize must run
 * before CreateToolbars, because the item factories read that view model while they are
 * enumerated. CreateToolbars turns both iterator sequences into lists and assigns them through
 * change-notifying properties. ToolbarBy then finds a built item by the string name of a
 * quick-menu option. Several items get their look from a local function that reads the view
 * model's current state when it is called, instead of from a fixed image.
 */
using RenvaRex.Core.ApiServices;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.DTO;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Services.Settings;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Maps.Data;
using RenvaRex.Core.Vms.Home;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.ViewModels.Maps.Components
{
    public class EntityMapQuickActionsViewModelComponent : BaseViewModelComponent, IEntityMapQuickActionsViewModelComponent, IMapQuickActionsViewModelComponent
    {
        /// <summary>
        /// Used only to decide whether pin-toggle items show the VIP-only badge.
        /// </summary>
        private readonly IMembershipLevelService _membershipService;
        private IReadOnlyList<MapToolbarItem> _leftToolbarItems;
        private IReadOnlyList<MapToolbarItem> _rightToolbarItems;
        /// <summary>
        /// Null until Initialize runs; every factory dereferences it, so building toolbars before
        /// that would fail.
        /// </summary>
        private EntityDiscoverMapViewModel _viewModel;

        #region Properties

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
        #endregion

        #region Contructors

        public EntityMapQuickActionsViewModelComponent(ICoreServices coreServices, IMembershipLevelService membershipService) : base(coreServices)
        {
            _membershipService = membershipService;
        }

        #endregion

        #region Methods

        public void Initialize(EntityDiscoverMapViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public void CreateToolbars()
        {
            // ToList runs the yield-based iterators now, so each item is created once and its
            // command is captured at this moment, rather than rebuilt on every enumeration.
            LeftToolbarItems = CreateLeftToolbarItems().ToList();
            RightToolbarItems = CreateRightToolbarItems().ToList();
        }

        /// <summary>
        /// Right items have Ids equal to option.ToString(), so they match directly. The left items
        /// use the literals "close" and "layers" and match only an option with that exact name. The
        /// right list is searched first. Before CreateToolbars runs, both lists are null and the
        /// result is null.
        /// </summary>
        public MapToolbarItem ToolbarBy(MapQuickMenuOption option)
        {
            var id = option.ToString();
            return RightToolbarItems?.FirstOrDefault(b => b.Id == id) ??
                   LeftToolbarItems?.FirstOrDefault(b => b.Id == id);
        }

        protected virtual IEnumerable<MapToolbarItem> CreateLeftToolbarItems()
        {
            // The close button has no text and uses HideIfNeeded priority.
            yield return new MapToolbarItem(
                image: "close_x_black_icon",
                text: string.Empty)
            {
                Id = "close",
                Behaviour = new MapToolbarItemBehaviour(MapToolbarItemPriority.HideIfNeeded),
                Command = _viewModel.BackCommand
            };

            // The filter indicator is read each time this appearance is built, so the red dot
            // follows the filters in effect at that call.
            MapToolbarItemAppearance LayersAppareance() => new()
            {
                Image = "map_layers",
                Style = new MapToolbarItemStyle
                {
                    ShowRedIndicator = _viewModel.HasAnyFilterApplied
                }
            };

            yield return new MapToolbarItem(LayersAppareance)
            {
                Id = "layers",
                Behaviour = new MapToolbarItemBehaviour { PriorityOrder = MapToolbarItemPriority.AlwaysVisible },
                Command = _viewModel.ShowSettingsCommand
            };
        }

        protected virtual IEnumerable<MapToolbarItem> CreateRightToolbarItems()
        {
            // The five top items share one non-collapsible group and one behaviour instance, all
            // marked AlwaysVisible.
            var group = new MapToolbarGroup
            {
                IsCollapsableAndExpadable = false
            };
            var behaviour = new MapToolbarItemBehaviour(group, MapToolbarItemPriority.AlwaysVisible);

            yield return CreateToolbarItem(MapQuickMenuOption.FeatureForecast, behaviour);
            yield return CreateToolbarItem(MapQuickMenuOption.FeatureIntel, behaviour);
            yield return CreateToolbarItem(MapQuickMenuOption.ToolMeasure, behaviour);
            yield return CreateToolbarItem(MapQuickMenuOption.ToggleCatches, behaviour);
            yield return CreateToolbarItem(MapQuickMenuOption.ExactPosition, behaviour);

            // The location-related items go to the bottom section and may collapse when space is
            // short.
            var locationBehaviour = new MapToolbarItemBehaviour(MapToolbarSection.BottomSection, MapToolbarItemPriority.CollapseIfNeeded);

            yield return CreateToolbarItem(MapQuickMenuOption.PointNorth, locationBehaviour);
            yield return CreateToolbarItem(MapQuickMenuOption.CurrentLocation, locationBehaviour);
        }

        /// <summary>
        /// Cases are tested in order, and the first one carries a guard. Any option whose numeric
        /// value is in 30000–30999 and that maps to an entity type becomes a pin toggle, even if a
        /// later case also names it. For example, a value of 30005 with an entity mapping takes the
        /// first branch.
        /// </summary>
        protected virtual MapToolbarItem CreateToolbarItem(MapQuickMenuOption option, MapToolbarItemBehaviour behaviour)
        {
            switch (option)
            {
                // The type pattern matches only when AsEntityType returns a non-null EntityType,
                // and that value is captured for the appearance and the command.
                case var _ when (int)option >= 30000 && (int)option < 31000 && option.AsEntityType() is EntityType entityType:
                    MapToolbarItemAppearance CustomAppearance() => new()
                    {
                        Image = option.GetImageName(),
                        Style = new MapToolbarItemStyle
                        {
                            ShouldTint = option.ShouldTintIcon(),
                            ShouldFill = option.ShouldFillIcon(),
                            IsVipOnly = option.IsVipOnly() && !_membershipService.IsEnabled(option.GetFeature().Value) && _membershipService.IsAdvertisable(option.GetPlacement().Value),
                            ShowRedIndicator = _viewModel.MapDataSettings.HasPin(entityType)
                        }
                    };

                    return new MapToolbarItem(CustomAppearance)
                    {
                        Id = option.ToString(),
                        Behaviour = behaviour,
                        Command = new FAMvxAsyncCommand(() => _viewModel.TogglePinAsync(option, entityType))
                    };

                // Both intel variants share the same dynamic tint and command.
                case MapQuickMenuOption.FeatureIntel or MapQuickMenuOption.FeatureIntelFixed:
                    MapToolbarItemAppearance IntelAppereance() => new()
                    {
                        Image = option.GetImageName(),
                        Style = new MapToolbarItemStyle
                        {
                            TintColor = _viewModel.IsShowingLocalIntel ?
                                FAColorResolved.FromRGB(7, 129, 158) :
                                _viewModel.CanShowLocalIntel ?
                                MapToolbarItemStyle.DefaultTint :
                                FAColorResolved.FromRGB(124, 124, 124)
                        }
                    };

                    return new MapToolbarItem(IntelAppereance)
                    {
                        Id = option.ToString(),
                        Behaviour = behaviour,
                        Command = _viewModel.ShowLocalIntelCommand
                    };

                case MapQuickMenuOption.FeatureForecast:
                    return new MapToolbarItem(
                        image: option.GetImageName(),
                        text: option.GetTitle())
                    {
                        Id = option.ToString(),
                        Behaviour = behaviour,
                        Command = _viewModel.ShowForecastCommand
                    };

                case MapQuickMenuOption.CurrentLocation:
                    return new MapToolbarItem(
                        image: option.GetImageName(),
                        text: option.GetTitle())
                    {
                        Id = option.ToString(),
                        Behaviour = behaviour,
                        Command = _viewModel.MyLocationClickCommand
                    };

                case MapQuickMenuOption.ExactPosition:
                    return new MapToolbarItem(
                        image: option.GetImageName(),
                        text: option.GetTitle())
                    {
                        Id = option.ToString(),
                        Behaviour = behaviour,
                        Command = _viewModel.ExactLocationClickCommand
                    };

                case MapQuickMenuOption.PointNorth:
                    // The icon keeps its own colours because tinting is off.
                    MapToolbarItemAppearance NorthAppareance() => new()
                    {
                        Image = option.GetImageName(),
                        Style = new MapToolbarItemStyle { ShouldTint = false },
                        IsVisible = _viewModel.MapViewModelComponent?.MapPosition?.Bearing > 2 && _viewModel.MapViewModelComponent?.MapPosition?.Bearing < 358
                    };

                    return new MapToolbarItem(NorthAppareance)
                    {
                        Id = option.ToString(),
                        Behaviour = behaviour,
                        Command = _viewModel.PointNorthCommand
                    };

                case MapQuickMenuOption.ToolMeasure:
                    return new MapToolbarItem(
                        image: option.GetImageName(),
                        text: option.GetTitle())
                    {
                        Id = option.ToString(),
                        Behaviour = behaviour,
                        Command = new FAMvxCommand(_viewModel.StartMeasure)
                    };

                // Options with no case get a null item, so the caller receives null in place of a
                // button.
                default:
                    return null;
            }
        }

        #endregion
    }
}
