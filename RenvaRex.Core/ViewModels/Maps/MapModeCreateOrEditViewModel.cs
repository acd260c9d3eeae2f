/*
 * Edits a working copy of a map mode, either an existing one or a new one, and closes with the
 * resulting MapModesSettings. Prepare stores the parameters and takes its working copy from
 * DeepCloneByExpressionTrees. Initialize then loads the current settings and builds the tool
 * toggle list. Sub-screens for pins, layers, filters, quick actions, avatar and category are
 * opened through navigation, and their results are written into the copy before the summary
 * properties are re-raised. Save copies the toggle states into the copy and then either saves the
 * edit or validates and saves a new mode. Only the parameters survive a state save.
 */
using System.Linq;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Maps;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MapModeAvatar = RenvaRex.Core.Models.Maps.MapModeAvatar;

namespace RenvaRex.Core.ViewModels.Maps;

public class MapModeCreateOrEditViewModel : BaseViewModel,
	IMvxViewModel<MapModeCreateOrEditViewModel.Parameters, MapModesSettings>,
	IMvxViewModelResult<MapModesSettings>
{
	private readonly IMapModesManager _mapModesManager;

	/// <summary>
	/// Key under which the serialized Parameters are stored, and the key OnSerializedDataRestored
	/// checks for.
	/// </summary>
	private const string BundleKey = nameof(MapModeCreateOrEditViewModel) + "BundleKey";

	/// <summary>
	/// Working copy that every edit writes into; it is null until Prepare runs, so Category, the
	/// count properties and HasAnyFilter would throw if read earlier.
	/// </summary>
	private MapMode _mapMode;
	
	private string _name;

	private string _description;

	private Parameters _parameters;
	/// <summary>
	/// Loaded in Initialize, replaced by each save or delete result, and passed back on close;
	/// Save's duplicate-name check reads its MapModes, so Initialize must have completed first.
	/// </summary>
	private MapModesSettings _mapModesSettings;
	
	private bool _isLoading;

	protected override IList<string> BundleKeys { get; set; } = new List<string>() { BundleKey };
	protected string FeatureUsageTrackerMainFeature => "Map Mode Edit";

	public bool IsEdit { get; private set; }
	/// <summary>
	/// The setter keeps the backing field and _mapMode.Name in step, which is why Prepare assigns
	/// Name only after _mapMode exists.
	/// </summary>
	public string Name
	{
		get => _name;
		set
		{
			SetProperty(ref _name, value);
			_mapMode.Name = value;
		}
	}

	public string Description
	{
		get => _description;
		set
		{
			SetProperty(ref _description, value);
			_mapMode.Description = value;
		}
	}

	public string Category => _mapMode.Category?.GetName();
	public string PinsCount => GetPinsCount();
	public string LayersCount => GetLayersCount();
	public string WeatherLayersCount => GetWeatherLayersCount();
	public bool HasAnyFilter => _mapMode.DataSettings.HasAnyFilter(true);
	public string QuickActionsCount => GetQuickActionsCount();

	/// <summary>
	/// Builds a new view model on every read and falls back to MapMode.DefaultAvatar when the mode
	/// or its avatar is null.
	/// </summary>
	public MapModeAvatarViewModel Avatar =>
		new()
		{
			Icon = new Media()
			{
				MediaUri = _mapMode?.Avatar?.Icon.GetImageName() ?? MapMode.DefaultAvatar.Icon.GetImageName()
			},
			Color = _mapMode?.Avatar?.Color.GetFAColor() ?? MapMode.DefaultAvatar.Color.GetFAColor()
		};

	public IEnumerable<MapToolItemViewModel> DisplaySettings { get; private set; }
	public string SaveText => IsEdit ? "Save" : "Create";

	public bool IsLoading
	{
		get => _isLoading; 
		set => SetProperty(ref _isLoading, value);
	}

	public IMvxAsyncCommand SetPinsCommand { get; private set; }
	public IMvxAsyncCommand SetLayersCommand { get; private set; }
	public IMvxAsyncCommand SetWeatherLayersCommand { get; private set; }
	public IMvxAsyncCommand SetFiltersCommand { get; private set; }
	public IMvxAsyncCommand SetQuickActionsCommand { get; private set; }
	public IMvxCommand<MapToolItemViewModel> MapToolClickCommand { get; }
	public IMvxAsyncCommand SaveCommand { get; private set; }
	public IMvxAsyncCommand DeleteCommand { get; private set; }
	public IMvxAsyncCommand EditAvatarCommand { get; private set; }
	public IMvxAsyncCommand EditCategoryCommand { get; private set; }
	/// <summary>
	/// Set from outside; ViewDestroy cancels it if the view finishes while it is still pending.
	/// </summary>
	public TaskCompletionSource<object> CloseCompletionSource { get; set; }

	public MapModeCreateOrEditViewModel(
		ICoreServices coreServices, 
		IMapModesManager mapModesManager) : base(coreServices)
	{
		_mapModesManager = mapModesManager;
		
		SaveCommand = new FAMvxAsyncCommand(Save);
		DeleteCommand = new FAMvxAsyncCommand(Delete);
		SetPinsCommand = new FAMvxAsyncCommand(SetPins);
		SetLayersCommand = new FAMvxAsyncCommand(SetLayers);
		SetWeatherLayersCommand = new FAMvxAsyncCommand(SetWeatherLayers);
		SetFiltersCommand = new FAMvxAsyncCommand(SetFilters);
		SetQuickActionsCommand = new FAMvxAsyncCommand(SetQuickActions);
		MapToolClickCommand = new FAMvxCommand<MapToolItemViewModel>(MapToolClick);
		EditAvatarCommand = new FAMvxAsyncCommand(EditAvatar);
		EditCategoryCommand = new FAMvxAsyncCommand(EditCategory);
	}

	public void Prepare(Parameters parameter)
	{
		_parameters = parameter;
		// Falls back to a fresh MapMode when the clone result is null, for example when no mode
		// was passed for a create.
		_mapMode = _parameters.MapMode.DeepCloneByExpressionTrees() ?? new MapMode();
		
		IsEdit = _parameters.IsEdit;
		ViewName = IsEdit ? "Edit Map Mode" : "Create Map Mode";
		// A new mode takes its name from the parameters, while an edit keeps the stored name; the
		// description always comes from the working copy.
		Name = IsEdit ? _mapMode?.Name : _parameters.Name;
		Description = _mapMode?.Description;
	}
	
	public override async Task Initialize()
	{
		_mapModesSettings = await _mapModesManager.GetMapModesSettings(AliveToken);
		// DisplaySettings is only built here, so Save and BuildMapToolsSettings depend on
		// Initialize having run.
		CreateMapToolSettings();
	}

	public override void ViewDestroy(bool viewFinishing = true)
	{
		// When the view finishes with the completion source still pending, it is cancelled, so
		// anything awaiting its task resumes with a cancellation instead of waiting on.
		if (viewFinishing && CloseCompletionSource != null 
		    && !CloseCompletionSource.Task.IsCompleted  
		    && !CloseCompletionSource.Task.IsFaulted)
		{
			CloseCompletionSource?.TrySetCanceled();
		}

		base.ViewDestroy(viewFinishing);
	}

	private Task SetQuickActions() =>
		ExecuteProtected(async () =>
		{
			var actions = _mapMode.ToolsSettings.QuickActions;
			var navigationParameters = new MapManageQuickActionsViewModel.Parameters(actions);
			var result =  await NavigationService.Navigate<MapManageQuickActionsViewModel, MapManageQuickActionsViewModel.Parameters, MapManageQuickActionsViewModel.Results>(
				navigationParameters,
				PresentationValueKeys.BottomSheetBundle);

			// A null result, such as a dismissed sheet, leaves the list untouched; an equal
			// sequence in the same order also skips the update and the notification.
			var newOptions = result?.SelectedOptions;

			if (newOptions != null && !actions.SequenceEqual(newOptions))
			{
				_mapMode.ToolsSettings.QuickActions = newOptions.ToList();

				await RaisePropertyChanged(() => QuickActionsCount);
			}
		});

	private Task SetFilters() => ExecuteProtected(async () =>
	{
		await SetMapLayersOrFilters(MapLayersAndFiltersTab.Filters);
	});

	private Task SetLayers() => ExecuteProtected(async () => 
	{
		await SetMapLayersOrFilters(MapLayersAndFiltersTab.Layers);
	});
	
	private Task SetWeatherLayers() => ExecuteProtected(async () => 
	{
		
	});
	
	private Task SetPins() => ExecuteProtected(async () => 
	{
		await SetMapLayersOrFilters(MapLayersAndFiltersTab.Pins);
	});

	/// <summary>
	/// Only flips the item's flag; the value reaches the map mode when Save calls
	/// BuildMapToolsSettings.
	/// </summary>
	private void MapToolClick(MapToolItemViewModel itemViewModel)
	{
		ExecuteProtected(() =>
		{
			itemViewModel.IsSelected = !itemViewModel.IsSelected;
		});
	}

	private Task EditAvatar() => ExecuteProtected(async () =>
	{
		var navigationParameters = new MapModeAvatarEditViewModel.Parameters()
		{
			MapModeAvatar = _mapMode.Avatar
		};
		
		var result = await NavigationService.Navigate<MapModeAvatarEditViewModel, MapModeAvatarEditViewModel.Parameters, MapModeAvatar>(navigationParameters);

		// A null result leaves the current avatar in place.
		if (result is not null)
		{
			_mapMode.Avatar = result;
			await RaisePropertyChanged(nameof(Avatar));
		}
	});

	private Task EditCategory() => ExecuteProtected(async () =>
	{
		var navigationParameters = new MapModeCategoryEditViewModel.Parameters()
		{
			Category = _mapMode.Category
		};
		
		var result = await NavigationService.Navigate<MapModeCategoryEditViewModel, MapModeCategoryEditViewModel.Parameters, CategoryResult>(
			navigationParameters,
			PresentationValueKeys.BottomSheetBundle);

		// A result without a category value is treated like no result, so the existing category
		// stays.
		if (result is not null && result.Category.HasValue)
		{
			_mapMode.Category = result.Category;
			await RaisePropertyChanged(nameof(Category));
		}
	});
	
	private Task Save() => ExecuteProtected(async () => 
	{
		try
		{
			// The finally block resets IsLoading on every exit, including the validation returns
			// below.
			IsLoading = true;
			
			// Runs before either branch so both saves include the toggle states; it changes only
			// the working copy.
			BuildMapToolsSettings();
		
			if (IsEdit)
			{
				_mapModesSettings = await _mapModesManager.SaveMapModeChanges(_mapMode, AliveToken);
				UserInteraction.LowPriorityAlert("Map Mode Saved Successfully", length: AlertLength.Long);
			}
			else
			{
				// Name validation applies only when creating.
				if (string.IsNullOrWhiteSpace(Name))
				{
					UserInteraction.LowPriorityAlert("Name is required", length: AlertLength.Long);
					return;
				}

				// Names are compared after trimming and lower-casing, so " Lake Trips " and "lake
				// trips" both become "lake trips" and count as duplicates.
				var normalizedName = _name.Trim().ToLowerInvariant();
				var nameExists = _mapModesSettings.MapModes
					.Any(c => c.Name.Trim().ToLowerInvariant() == normalizedName);

				if (nameExists)
				{
					UserInteraction.LowPriorityAlert("There is another Map Mode with the same name", length: AlertLength.Long);
					return;
				}
				
				_mapModesSettings = await _mapModesManager.SaveMapModeChangesAsNew(_mapMode, Name, Description, _parameters.ActivateNewMapMode, AliveToken);
				UserInteraction.LowPriorityAlert("New Map Mode Saved", length: AlertLength.Long);
			}
		
			// Reached only after a successful save; the validation returns keep the screen open.
			await NavigationService.Close(this, _mapModesSettings);
		}
		finally
		{
			IsLoading = false;
		}
	});

	private Task Delete() => ExecuteProtected(async () =>
	{
		// Ignored while a save is in progress.
		if (IsLoading)
			return;

		var confirmation = await UserInteraction.ShowConfirmCancelAsync("Are you sure you want to delete this map mode?", 
			"Yes", 
			"No", 
			null, 
			title: "Delete Map Mode");

		if (confirmation)
		{
			// Deletes by the working copy's Id and closes with the settings that the delete
			// returns.
			_mapModesSettings = await _mapModesManager.DeleteMapMode(_mapMode.Id, AliveToken);
			UserInteraction.LowPriorityAlert("Map mode deleted successfully", length: AlertLength.Long);
			
			await NavigationService.Close(this, _mapModesSettings);
		}
	});

	/// <summary>
	/// Shared by the pins, layers and filters commands, which differ only in the tab opened first.
	/// </summary>
	private async Task SetMapLayersOrFilters(MapLayersAndFiltersTab tab)
	{
		var navigationParameters = new MapLayersAndFiltersViewModel.Parameters()
		{
			DefaultTab = tab,
			MapDataSettings = _mapMode.DataSettings.DeepCloneByExpressionTrees(),
			FeatureUsageTrackerMainFeature = FeatureUsageTrackerMainFeature,
			DefaultMapDataSettings = _mapMode.DataSettings.DeepCloneByExpressionTrees()
		};

		var result = await NavigationService.Navigate<MapLayersAndFiltersViewModel, MapLayersAndFiltersViewModel.Parameters, MapDataSettings>(
			navigationParameters,
			PresentationValueKeys.BottomSheetBundle);

		if (result is not null)
		{
			_mapMode.DataSettings = result;
		}
		
		// Raised whether or not a result came back.
		await RaisePropertyChanged(() => HasAnyFilter);
		await RaisePropertyChanged(() => PinsCount);
		await RaisePropertyChanged(() => LayersCount);
		await RaisePropertyChanged(() => WeatherLayersCount);
	}
	
	/// <summary>
	/// Each of the six entries has an Id that matches a ToolsSettings flag. BuildMapToolsSettings
	/// looks every Id up with First, so removing an entry makes Save throw
	/// InvalidOperationException.
	/// </summary>
	private void CreateMapToolSettings()
	{
		DisplaySettings =
		[
			new MapToolItemViewModel
			{
				Id = MapToolsType.ShowDiscovery,
				Title = "Discovery",
				Subtitle = "Toggles the discovery on/off",
				Image = new Media()
				{
					MediaUri = "discovery_icon"
				},
				ShowToggle = true,
				IsSelected = _mapMode.ToolsSettings.ShowDiscovery
			},
			new MapToolItemViewModel
			{
				Id = MapToolsType.ShowIntelButton,
				Title = "Fishing Intel",
				Subtitle = "Toggles the fishing intel button on/off",
				Image = new Media()
				{
					MediaUri = "local_intel"
				},
				ShowToggle = true,
				IsSelected = _mapMode.ToolsSettings.ShowIntelButton
			},
			new MapToolItemViewModel
			{
				Id = MapToolsType.Compass,
				Title = "Compass",
				Subtitle = "Display Compass",
				Image = new Media()
				{
					MediaUri = "compass_black_icon"
				},
				ShowToggle = true,
				IsSelected = _mapMode.ToolsSettings.ShowCompass
			},
			new MapToolItemViewModel
			{ 
				Id = MapToolsType.CurrentCoordinates,
				Title = "Coordinates",
				Subtitle = "Display location coordinates",
				Image = new Media()
				{
					MediaUri = "coordinates_tool_icon"
				},
				ShowToggle = true,
				IsSelected = _mapMode.ToolsSettings.ShowCurrentCoordinates
			},
			new MapToolItemViewModel
			{ 
				Id = MapToolsType.Zoom,
				Title = "Zoom",
				Subtitle = "Display Zoom in/out controls",
				Image = new Media()
				{
					MediaUri = "zoom_tool_icon"
				},
				ShowToggle = true,
				IsSelected = _mapMode.ToolsSettings.ShowZoom
			},
			new MapToolItemViewModel
			{ 
				Id = MapToolsType.ShowLabels,
				Title = "Quick Action Labels",
				Subtitle = "Display text labels",
				Image = new Media()
				{
					MediaUri = "icon_labels"
				},
				ShowToggle = true,
				IsSelected = _mapMode.ToolsSettings.ShowLabels
			},
		];
	}

	/// <summary>
	/// Posts are counted one by one, while each other pin kind contributes a single ToInt term
	/// however many pins of that kind exist. A total of zero gives an empty string.
	/// </summary>
	private string GetPinsCount()
	{
		int pinCount = _mapMode.DataSettings.Pins.Count(i => i.IsPost()) +
		               _mapMode.DataSettings.HasPin(EntityType.BodyOfWater).ToInt() +
		               _mapMode.DataSettings.HasPin(EntityType.Gauge).ToInt() +
		               _mapMode.DataSettings.HasPin(EntityType.Buoy).ToInt() +
		               _mapMode.DataSettings.HasAnyAccessPointPin().ToInt() +
		               _mapMode.DataSettings.HasAnyUnderwaterStructurePin().ToInt() +
		               _mapMode.DataSettings.HasAnyWaypointPin().ToInt();
		
		if (pinCount == 1)
			return "1 pin";
		
		if (pinCount > 1)
			return $"{pinCount} pins";

		return "";
	}

	/// <summary>
	/// Returns an empty string for zero layers, so the label shows nothing.
	/// </summary>
	private string GetLayersCount() => _mapMode.DataSettings.Layers.Count() switch
	{
		1 => "1 layer",
		> 1 => $"{_mapMode.DataSettings.Layers.Count()} layers",
		_ => ""
	};

	/// <summary>
	/// Weather layers use the same wording and thresholds as regular layers.
	/// </summary>
	private string GetWeatherLayersCount() => _mapMode.DataSettings.WeatherLayers.Count() switch
	{
		1 => "1 layer",
		> 1 => $"{_mapMode.DataSettings.WeatherLayers.Count()} layers",
		_ => ""
	};

	private string GetQuickActionsCount()
	{
		// Counts only actions that pass IsAvailableToUser; the ones that don't stay in the list
		// and are saved with it.
		var quickActions = _mapMode.ToolsSettings
			.QuickActions.Where(c=> c.IsAvailableToUser())
			.ToList();

		if (quickActions.Count() == 1)
			return "1 quick action";
		
		if (quickActions.Count() > 1)
			return $"{quickActions.Count()} quick actions";

		return "";
	}

	/// <summary>
	/// Writes the toggle states from DisplaySettings back into ToolsSettings.
	/// </summary>
	private void BuildMapToolsSettings()
	{
		_mapMode.ToolsSettings.ShowCompass = DisplaySettings.First(i => i.Id == MapToolsType.Compass).IsSelected;
		_mapMode.ToolsSettings.ShowCurrentCoordinates = DisplaySettings.First(i => i.Id == MapToolsType.CurrentCoordinates).IsSelected;
		_mapMode.ToolsSettings.ShowZoom = DisplaySettings.First(i => i.Id == MapToolsType.Zoom).IsSelected;
		_mapMode.ToolsSettings.ShowLabels = DisplaySettings.First(i => i.Id == MapToolsType.ShowLabels).IsSelected;
		_mapMode.ToolsSettings.ShowDiscovery = DisplaySettings.First(i => i.Id == MapToolsType.ShowDiscovery).IsSelected;
		_mapMode.ToolsSettings.ShowIntelButton = DisplaySettings.First(i => i.Id == MapToolsType.ShowIntelButton).IsSelected;
	}
	
	protected override void SaveStateToBundle(IMvxBundle bundle)
	{
		base.SaveStateToBundle(bundle);

		// Only the parameters are stored, not the working copy, so a restore rebuilds the screen
		// from them and edits not yet saved are not carried over.
		bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
	}
	
	protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
	{
		if (bundleKey == BundleKey)
		{
			_parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
			// Re-running Prepare recreates the working copy and the Name and Description values
			// from the restored parameters.
			Prepare(_parameters);
		}
	}
		
	/// <summary>
	/// Name is read only when creating. ActivateNewMapMode is passed through to
	/// SaveMapModeChangesAsNew and defaults to true.
	/// </summary>
	public class Parameters
	{
		public string Name { get; set; }
		public bool IsEdit { get; set; }
		public MapMode MapMode { get; set; }
		public bool ActivateNewMapMode { get; set; } = true;
	}
}
