/*
 * Drives the weather part of a map layers panel: a row of category tags, a list of weather layers
 * for the chosen category, and an upgrade card. Initialize must run first. It stores the map
 * settings and context entity type that the tag, layer and navigation handlers read. It also fills
 * Categories and has the item builder fill Layers. Choosing a tag rebuilds Layers, and tapping a
 * layer toggles it in the map settings, with an upgrade check for layers that are not free. A
 * messenger subscription updates badges and the upgrade card when membership changes, until
 * ViewDestroy disposes it.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Web;

namespace RenvaRex.Core.ViewModels.Maps.Components;
public class MapLayersAndFiltersWeatherViewModelComponent : BaseViewModelComponent, IMapLayersAndFiltersWeatherViewModelComponent
{
    #region Variables
    /// <summary>
    /// Null until Initialize runs; toggling and adding layers change this shared settings object,
    /// and the builder and the details screen receive it.
    /// </summary>
    private MapDataSettings _mapDataSettings;
    private EntityType? _contextEntityType;
    private MvxSubscriptionToken _membershipChangedSubscription;
    private readonly IMapLayersAndFiltersViewModelItemBuilder _mapViewModelItemBuilder;
    private readonly IMembershipLevelService _membershipLevelService;
    #endregion

    #region Localized Properties
    public string VipCardTitleWeatherLayers => "Animated Weather Layers";
    public string VipCardDescriptionWeatherLayers => $"Watch weather systems evolve in real-time to predict fish behavior and time your trips perfectly.";
    #endregion

    #region Read Only Properties
    /// <summary>
    /// The card shows only when the weather layers feature is off and the membership service allows
    /// advertising at this placement.
    /// </summary>
    public bool ShowVipCardWeatherLayers => !_membershipLevelService.IsEnabled(Feature.WeatherLayers) && _membershipLevelService.IsAdvertisable(MembershipDiscoveryPlacements.VipMapWeatherLayers);
    /// <summary>
    /// Tag Ids are enum names set in CreateCategory, so Parse turns them back into the enum; with
    /// no tag selected the result falls back to All.
    /// </summary>
    public WeatherLayerCategory SelectedCategory => Enum.Parse<WeatherLayerCategory>(Categories.FirstOrDefault(c => c.Selected)?.Id ?? WeatherLayerCategory.All.ToString());
    public string SelectedCategoryText => Categories.FirstOrDefault(c => c.Selected)?.Name ?? WeatherLayerCategory.All.GetDescription();

    public IMvxCommand<WeatherLayerItemViewModel> LayerClickCommand { get; }
    public MvxAsyncCommand WeatherLayersVipCardClickCommand { get; }
    #endregion

    #region Read/Write Properties
    public FAObservableCollection<IListItem> Layers { get; set; } = new FAObservableCollection<IListItem>();
    public FAObservableCollection<TagListItem> Categories { get; set; } = new FAObservableCollection<TagListItem>();
    #endregion

    #region Constructors
    public MapLayersAndFiltersWeatherViewModelComponent(IMapLayersAndFiltersViewModelItemBuilder mapViewModelItemBuilder,
        ICoreServices coreServices, IMembershipLevelService membershipLevelService) : base(coreServices)
    {
        _mapViewModelItemBuilder = mapViewModelItemBuilder;
        _membershipLevelService = membershipLevelService;

        LayerClickCommand = new FAMvxAsyncCommand<WeatherLayerItemViewModel>(LayerClick);
        WeatherLayersVipCardClickCommand = new FAMvxAsyncCommand(WeatherLayersVipCardClick);

        // The token is kept so that ViewDestroy can end the subscription; handlers run on the main
        // thread.
        _membershipChangedSubscription = coreServices.Messenger.SubscribeOnMainThread<MembershipLevelsChangedMessage>(OnMembershipChanged);
    }
    #endregion

    #region Methods
    public async Task Initialize(MapDataSettings mapDataSettings, EntityType? contextEntityType, WeatherLayerCategory selectedWeatherLayerCategory,
        CancellationToken cancellationToken)
    {
        _mapDataSettings = mapDataSettings;
        _contextEntityType = contextEntityType;

        // Four tags in a fixed order, with at most the one equal to the requested category marked;
        // for any other value no tag is selected and SelectedCategory reads as All.
        var categories = new List<TagListItem>
        {
            CreateCategory(WeatherLayerCategory.All, selectedWeatherLayerCategory == WeatherLayerCategory.All),
            CreateCategory(WeatherLayerCategory.WeatherRadar, selectedWeatherLayerCategory == WeatherLayerCategory.WeatherRadar),
            CreateCategory(WeatherLayerCategory.Conditions, selectedWeatherLayerCategory == WeatherLayerCategory.Conditions),
            CreateCategory(WeatherLayerCategory.Marine, selectedWeatherLayerCategory == WeatherLayerCategory.Marine)
        };

        await Categories.SwitchToAsync(categories, cancellationToken);

        // Layers is handed over as the collection to fill, and ShowWeatherLayerDetails as the
        // callback that takes a layer type.
        await _mapViewModelItemBuilder.BuildWeatherLayersList(_mapDataSettings, selectedWeatherLayerCategory, ShowWeatherLayerDetails, Layers, 
            cancellationToken);
    }

    private Task CategorySelected(string categoryId)
    {
        return ExecuteProtected(async () =>
        {
            // An Id that does not parse to a category is ignored and nothing changes.
            if (Enum.TryParse(categoryId, out WeatherLayerCategory weatherLayerCategory))
            {
                var currentlySelected = Categories.FirstOrDefault(c => c.Selected);

                var selectCategory = Categories.FirstOrDefault(c => c.Id == categoryId);

                // The old tag is cleared before the new one is set, so only one stays selected;
                // both rows are then refreshed so the view redraws each.
                currentlySelected.Selected = false;
                selectCategory.Selected = true;

                await Categories.NotifyItemRefreshedAsync(currentlySelected, CancellationToken.None);
                await Categories.NotifyItemRefreshedAsync(selectCategory, CancellationToken.None);

                await _mapViewModelItemBuilder.BuildWeatherLayersList(_mapDataSettings, weatherLayerCategory, ShowWeatherLayerDetails, Layers,
                    CancellationToken.None);

                // SelectedCategoryText is computed from the tags, so bindings learn of the change
                // only through this notification.
                await RaisePropertyChanged(nameof(SelectedCategoryText));
            }
        });
    }

    private Task LayerClick(WeatherLayerItemViewModel weatherLayerItemViewModel)
    {
        return ExecuteProtected(async () =>
        {
            // Free layers toggle at once. For other layers IsFeatureEnabled may open the upgrade
            // screen, and the layer toggles only if the feature is enabled afterwards.
            if (weatherLayerItemViewModel.IsFree || await IsFeatureEnabled())
                EnableLayer(weatherLayerItemViewModel);
        });
    }

    private Task WeatherLayersVipCardClick()
    {
        return ExecuteProtected(async () =>
        {
            await _membershipLevelService.NavigateToUpgradeOverviewAsync(Feature.WeatherLayers, MembershipDiscoveryPlacements.VipMapWeatherLayersCard,
                _contextEntityType);
        });
    }

    private Task ShowWeatherLayerDetails(WeatherLayerType weatherLayerType)
    {
        return ExecuteProtected(async () =>
        {
            var parameters = new WeatherLayerDetailsViewModel.Parameters
            {
                WeatherLayerType = weatherLayerType,
                MapDataSettings = _mapDataSettings
            };

            var result = await _coreServices.NavigationService.Navigate<WeatherLayerDetailsViewModel, WeatherLayerDetailsViewModel.Parameters,
                WeatherLayerDetailsViewModel.Result>(parameters);

            // A null result or a null TypeAdded means nothing was added. Otherwise the type is
            // added to the settings rather than toggled, and the row whose Id matches is marked
            // selected.
            if (result?.TypeAdded is not null)
            {
                _mapDataSettings.AddWeatherLayers(result.TypeAdded.Value);
                (Layers.First(l =>
                    l is WeatherLayerItemViewModel w &&
                    w.Id == result.TypeAdded) as WeatherLayerItemViewModel).IsSelected = true;
            }
        });
    }

    private TagListItem CreateCategory(WeatherLayerCategory weatherLayerCategory, bool isSelected = false)
    {
        return new TagListItem
        {
            Id = weatherLayerCategory.ToString(),
            Name = weatherLayerCategory.GetDescription(),
            Selected = isSelected,
            SelectCommand = new MvxAsyncCommand(() => CategorySelected(weatherLayerCategory.ToString()))
        };
    }

    public void ViewDestroy()
    {
        _membershipChangedSubscription?.Dispose();
    }
    #endregion

    #region Helpers
    private void EnableLayer(WeatherLayerItemViewModel weatherLayerItemViewModel)
    {
        // The view flag and the settings entry flip together by the same Id, which keeps the list
        // and the map in step.
        weatherLayerItemViewModel.IsSelected = !weatherLayerItemViewModel.IsSelected;
        _mapDataSettings.ToggleWeatherLayers(weatherLayerItemViewModel.Id);
    }

    private async Task<bool> IsFeatureEnabled()
    {
        if (_membershipLevelService.IsEnabled(Feature.WeatherLayers))
            return true;

        // After the upgrade screen closes the feature is checked again, so an upgrade made there
        // lets the tapped layer toggle.
        await _membershipLevelService.NavigateToUpgradeOverviewAsync(Feature.WeatherLayers, MembershipDiscoveryPlacements.VipMapWeatherLayers,
            _contextEntityType);

        if (!_membershipLevelService.IsEnabled(Feature.WeatherLayers))
            return false;

        return true;
    }

    private void OnMembershipChanged(MembershipLevelsChangedMessage message)
    {
        ExecuteProtected(async () =>
        {
            // Only weather layer rows get a badge update; other list items are skipped. The badge
            // depends on the VIP membership type, not on the weather feature.
            foreach (var layersVm in Layers.Where(w => w is WeatherLayerItemViewModel))
            {
                ((WeatherLayerItemViewModel)layersVm).ShowVipBadge = !_membershipLevelService.IsEnabled(MembershipType.VIP);
            }

            // ShowVipCardWeatherLayers is computed on each read, so this notification makes the
            // view re-evaluate it.
            await RaisePropertyChanged(nameof(ShowVipCardWeatherLayers));
        });
    }
    #endregion
}
