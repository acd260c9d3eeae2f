/*
 * A filter-editing screen for catch or waypoint statistics: it receives a CatchStatsFilter in
 * Parameters, lets the user change it, and closes with either the edited copy or the untouched
 * original. Prepare has to run before Initialize. Prepare picks the strategy and clones the
 * incoming filter. Initialize then calls LoadDataAsync, which starts one loader per section
 * without awaiting any of them. Each loader asks the strategy for its options, stores them in
 * _filtersOptions and rebuilds its bound collection from those options plus the selections in
 * _filters. The commands that follow edit _filters in place and rebuild the affected list, and
 * CancelAsync or DoneAsync closes navigation with the result.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Search;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.CatchFilters;
using RenvaRex.Core.Services.DataProvider.Requests;
using RenvaRex.Core.ViewModels.CatchStats.Data;
using RenvaRex.Core.ViewModels.CatchStats.Helpers;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Maps.Components;
using RenvaRex.Core.ViewModels.TackleGear;
using Newtonsoft.Json;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services.CatchStats;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.CatchStats
{
    public class CatchFiltersViewModel
        : BaseViewModel
            , IMvxViewModel<CatchFiltersViewModel.Parameters, CatchStatsFilter>
    {
        /// <summary>
        /// Minimum number of rows a collapsed list shows. The collapsed list can grow past this
        /// when more items are selected, so that every selected item stays visible.
        /// </summary>
        const int DEFAULT_DISPLAY_ITEMS_ROW = 3;
        private const string BundleKey = "CatchFiltersViewModelBundleKey";

        private readonly ICatchStatsStrategyFactory _catchStatsStrategyFactory;
        private readonly ICatchStatsListItemsBuilder _listBuilder;
        private readonly ICommonPickers _commonPickers;

        private JsonSerializerSettings _jsonServiceSettings;
        private ICatchStatsStrategy _strategy;
        /// <summary>
        /// Filter instance that came in through Parameters, or a fresh one if none came.
        /// CancelAsync returns it unchanged as the result.
        /// </summary>
        private CatchStatsFilter _parameterFilters;
        private Parameters _parameters;
        private FieldFilterOptions _filtersOptions = new FieldFilterOptions();
        private bool _showingAllSpecies;
        private bool _showingAllWaters;
        private bool _showingAllGear;
        private bool _showingAllTechniques;
        /// <summary>
        /// Working filter that every command edits. Prepare sets it from Clone() and
        /// ClearFiltersAsync replaces it. DoneAsync returns it, and the count texts and date
        /// properties read from it.
        /// </summary>
        private CatchStatsFilter _filters;
        private string _catchReleaseValue;
        private string _trophyCatchValue;
        private ISearchTag _selectedTackleGearCategory;

        /// <summary>
        /// The section headers come straight from the strategy, so reading them before Prepare has
        /// assigned _strategy would fail.
        /// </summary>
        public string SpeciesFilterHeader => _strategy.SpeciesFilterHeader;
        public string WatersFilterHeader => _strategy.WatersFilterHeader;
        public string GearFilterHeader => _strategy.GearFilterHeader;
        public string TechniquesFilterHeader => _strategy.TechniquesFilterHeader;
        public string ShowAllSpeciesToggleText => GetShowAllEntityToggleText(Strings.FishSpecies, _showingAllSpecies);
        public string ShowAllWatersToggleText => GetShowAllEntityToggleText(Strings.Waters, _showingAllWaters);
        public string ShowAllGearToggleText => GetShowAllEntityToggleText(Strings.Gear, _showingAllGear);
        public string ShowAllTechniquesToggleText => GetShowAllEntityToggleText(Strings.MethodsUsed, _showingAllTechniques);

        /// <summary>
        /// Gear tags are shown only when at least one loaded product is not marked IsUnknown.
        /// </summary>
        public bool ShowGearTags => _filtersOptions?.TackleGearProducts.Any(p => !p.IsUnknown) ?? false;

        public bool ShowingAllSpecies
        {
            get => _showingAllSpecies;
            set => SetProperty(ref _showingAllSpecies, value);
        }

        public bool ShowingAllWaters
        {
            get => _showingAllWaters;
            set => SetProperty(ref _showingAllWaters, value);
        }

        public bool ShowingAllGear
        {
            get => _showingAllGear;
            set => SetProperty(ref _showingAllGear, value);
        }

        public bool ShowingAllTechniques
        {
            get => _showingAllTechniques;
            set => SetProperty(ref _showingAllTechniques, value);
        }

        /// <summary>
        /// The toggle appears only when there are more options than the collapsed list shows.
        /// Example: 10 species with 2 selected gives 10 &gt; max(3, 2) = 3, so it shows; 3 species
        /// gives 3 &gt; 3, which is false, so it hides. A null option list makes the lifted
        /// comparison false.
        /// </summary>
        public bool ShowAllToggleSpecies => _filtersOptions?.FishSpecies?.Count > GetMaxItemsToShow(_filters.FishSpeciesIds.Count);

        public bool ShowAllToggleWaters => _filtersOptions?.BodiesOfWater?.Count > GetMaxItemsToShow(_filters.BodyOfWaterIds.Count);

        /// <summary>
        /// For gear, both sides count only the products and selected ids that pass the current
        /// category filter (IncludeGearItem), not the whole gear list.
        /// </summary>
        public bool ShowAllToggleGear => GetTackleGearCurrentCategoryProducts().Count() > GetMaxItemsToShow(GetTackleGearCurrentCategorySelectedProductsIds().Count());

        public bool ShowAllToggleTechniques => _filtersOptions?.FishingTechniques?.Count > GetMaxItemsToShow(_filters.FishingTechniques.Count);

        /// <summary>
        /// Years and months are added into one count. A custom day range does not add to it.
        /// </summary>
        public string DateSelectedCountText => GetSelectedCountText(_filters.Years.Count + _filters.Months.Count);

        public string SpeciesSelectedCountText => GetSelectedCountText(_filters.FishSpeciesIds.Count);

        public string WatersSelectedCountText => GetSelectedCountText(_filters.BodyOfWaterIds.Count);

        public string GearSelectedCountText => GetSelectedCountText(_filters.TackleGearProductIds.Count);

        public string WaypointTypesSelectedCountText => GetSelectedCountText(_filters.WaypointTypes.Count);

        public string TechniquesSelectedCountText => GetSelectedCountText(_filters.FishingTechniques.Count);

        public ICatchDateFilterSelectorViewModelComponent DateFilterSelectorViewModelComponent { get; }

        public FAObservableCollection<IListItem> Species { get; private set; } = new FAObservableCollection<IListItem>();

        public FAObservableCollection<IListItem> Waters { get; private set; } = new FAObservableCollection<IListItem>();

        public FAObservableCollection<IListItem> Gears { get; private set; } = new FAObservableCollection<IListItem>();

        public FAObservableCollection<IListItem> Techniques { get; private set; } = new FAObservableCollection<IListItem>();

        public FAObservableCollection<TagListItem> WaypointsMarkers { get; } = new FAObservableCollection<TagListItem>();
        public FAObservableCollection<TagListItem> WaypointsFishing { get; } = new FAObservableCollection<TagListItem>();
        public FAObservableCollection<TagListItem> WaypointsDiving { get; } = new FAObservableCollection<TagListItem>();
        public FAObservableCollection<TagListItem> WaypointsSighting { get; } = new FAObservableCollection<TagListItem>();
        public FAObservableCollection<TagListItem> WaypointsWaterFeatures { get; } = new FAObservableCollection<TagListItem>();
        public FAObservableCollection<TagListItem> WaypointsAmenities { get; } = new FAObservableCollection<TagListItem>();
        public FAObservableCollection<TagListItem> WaypointsAccessPoint { get; } = new FAObservableCollection<TagListItem>();
        public FAObservableCollection<TagListItem> WaypointsUnderwaterStructure { get; } = new FAObservableCollection<TagListItem>();

        public bool ShowWaypointsMarkers => WaypointsMarkers.Count > 0;
        public bool ShowWaypointsFishing => WaypointsFishing.Count > 0;
        public bool ShowWaypointsDiving => WaypointsDiving.Count > 0;
        public bool ShowWaypointsSighting => WaypointsSighting.Count > 0;
        public bool ShowWaypointsWaterFeatures => WaypointsWaterFeatures.Count > 0;
        public bool ShowWaypointsAmenities => WaypointsAmenities.Count > 0;
        public bool ShowWaypointsAccessPoint => WaypointsAccessPoint.Count > 0;
        public bool ShowWaypointsUnderwaterStructure => WaypointsUnderwaterStructure.Count > 0;

        public string CatchReleaseValue
        {
            get => _catchReleaseValue;
            set => SetProperty(ref _catchReleaseValue, value);
        }

        public string TrophyCatchValue
        {
            get => _trophyCatchValue;
            set => SetProperty(ref _trophyCatchValue, value);
        }

        public IReadOnlyList<ISearchTag> GearCategories { get; private set; } =
            new List<ISearchTag>();

        public string DayToText => _filters?.DayTo?.ToShortDateString();
        public string DayFromText => _filters?.DayFrom?.ToShortDateString();
        public bool HasCustomDatesFilter => _filters?.HasCustomDates() ?? false;
        public bool HasMonthFilter => _filters?.Months.Count > 0;
        public bool HasYearFilter => _filters?.Years.Count > 0;

        /// <summary>
        /// A picker is shown only when its entity type allows it and at least one option has
        /// loaded. A null option list evaluates to false.
        /// </summary>
        public bool ShowSpeciesPicker => CanShowSpeciesPicker && _filtersOptions?.FishSpecies?.Count > 0;
        public bool ShowWatersPicker => CanShowWatersPicker && _filtersOptions?.BodiesOfWater?.Count > 0;
        public bool ShowGearPicker => CanShowGearPicker && _filtersOptions?.TackleGearProducts?.Count > 0;
        public bool ShowTechniquePicker => CanShowTechniquePicker && _filtersOptions?.FishingTechniques?.Count > 0;
        public bool ShowCatchReleasePicker => CanShowCatchReleasePicker;
        public bool ShowIsTrophyCatchPicker => CanShowIsTrophyCatchPicker;
        public bool ShowWaypointTypePicker => CanShowWaypointTypePicker;
        /// <summary>
        /// Species and waters apply to every entity type. Gear, technique, catch-and-release and
        /// trophy pickers apply only to Catch, and the waypoint type picker applies only to
        /// Waypoint.
        /// </summary>
        public bool CanShowSpeciesPicker => true; // all
        public bool CanShowWatersPicker => true; // all
        public bool CanShowGearPicker => _parameters.EntityType == EntityType.Catch; // catch
        public bool CanShowTechniquePicker => _parameters.EntityType == EntityType.Catch; // catch
        public bool CanShowCatchReleasePicker => _parameters.EntityType == EntityType.Catch;  // catch
        public bool CanShowIsTrophyCatchPicker => _parameters.EntityType == EntityType.Catch;  // catch
        public bool CanShowWaypointTypePicker => _parameters.EntityType == EntityType.Waypoint;  // waypoint

        public IMvxAsyncCommand<IListItem> ToggleEntitySelectedCommand { get; }
        public IMvxAsyncCommand ToggleShowAllSpeciesCommand { get; }
        public IMvxAsyncCommand ToggleShowAllWatersCommand { get; }
        public IMvxAsyncCommand ToggleShowAllGearCommand { get; }
        public IMvxAsyncCommand ToggleShowAllTechniquesCommand { get; }
        public IMvxCommand<string> ChangeCatchAndReleaseCommand { get; }
        public IMvxCommand<string> ChangeTrophyCatchCommand { get; }

        public IMvxAsyncCommand<ISearchTag> GearCategorySelectedCommand { get; }
        public IMvxAsyncCommand ChangeDayFromCommand { get; }
        public IMvxAsyncCommand ChangeDayToCommand { get; }
        public IMvxAsyncCommand ClearFiltersCommand { get; }
        public IMvxAsyncCommand CancelCommand { get; }
        public IMvxAsyncCommand DoneCommand { get; }

        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public bool IsLoadingSpecies { get => _isLoadingSpecies; private set => SetProperty(ref _isLoadingSpecies, value); }
        public bool IsLoadingWaters { get => _isLoadingWaters; private set => SetProperty(ref _isLoadingWaters, value); }
        public bool IsLoadingGear { get => _isLoadingGear; private set => SetProperty(ref _isLoadingGear, value); }
        public bool IsLoadingTechniques { get => _isLoadingTechniques; private set => SetProperty(ref _isLoadingTechniques, value); }
        public bool IsLoadingWaypoints { get => _isLoadinWaypoints; private set => SetProperty(ref _isLoadinWaypoints, value); }

        /// <summary>
        /// All loading flags start true, so IsLoading blocks the clear and show-all commands until
        /// each loader has reached its finally block.
        /// </summary>
        private bool _isLoadingSpecies = true;
        private bool _isLoadingWaters = true;
        private bool _isLoadingGear = true;
        private bool _isLoadingTechniques = true;
        private bool _isLoadinWaypoints = true;

        /// <summary>
        /// Both labels change wording depending on whether the screen is filtering waypoints or
        /// some other entity type.
        /// </summary>
        public string WaypointsLabel => _parameters.EntityType == EntityType.Waypoint ? "Types" : "Waypoints";
        public string DateLabel => _parameters.EntityType == EntityType.Waypoint ? "Creation Date" : "Post Date";


        /// <summary>
        /// Only ViewDestroy in this class reads this. It cancels the source when the view finishes
        /// while the source is still pending.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
        /// <summary>
        /// True while any section is still loading. ClearFiltersAsync refuses to run while this is
        /// true.
        /// </summary>
        public bool IsLoading => IsLoadingSpecies || IsLoadingWaters || IsLoadingGear || IsLoadingTechniques || IsLoadingWaypoints;

        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

        /// <summary>
        /// Only stores the dependencies and wires the commands. Nothing that needs Parameters can
        /// run here, because Prepare comes later.
        /// </summary>
        public CatchFiltersViewModel(
            ICoreServices coreServices
            , ICatchStatsListItemsBuilder listBuilder
            , IMessageViewModelComponent messageViewModelComponent
            , ICatchStatsStrategyFactory catchStatsStrategyFactory
            , ICatchDateFilterSelectorViewModelComponent dateFilterSelectorViewModelComponent
            , ICommonPickers commonPickers
        ) : base(coreServices)
        {
            _listBuilder = listBuilder;
            this._catchStatsStrategyFactory = catchStatsStrategyFactory;
            this._commonPickers = commonPickers;
            DateFilterSelectorViewModelComponent = dateFilterSelectorViewModelComponent;

            ToggleEntitySelectedCommand = new FAMvxAsyncCommand<IListItem>(ToggleEntitySelectedAsync);
            ChangeCatchAndReleaseCommand = new FAMvxCommand<string>(ChangeCatchAndRelease);
            ChangeTrophyCatchCommand = new FAMvxCommand<string>(ChangeTrophyCatch);
            GearCategorySelectedCommand = new FAMvxAsyncCommand<ISearchTag>(GearCategorySeletedAsync, triggerViewModelRefreshAfterCommand: true);
            ChangeDayFromCommand = new FAMvxAsyncCommand(ChangeDayFromAsync);
            ChangeDayToCommand = new FAMvxAsyncCommand(ChangeDayToAsync);
            ToggleShowAllSpeciesCommand = new FAMvxAsyncCommand(ToggleShowAllSpeciesAsync);
            ToggleShowAllWatersCommand = new FAMvxAsyncCommand(ToggleShowAllWatersAsync);
            ToggleShowAllGearCommand = new FAMvxAsyncCommand(ToggleShowAllGearAsync);
            ToggleShowAllTechniquesCommand = new FAMvxAsyncCommand(ToggleShowAllTechniquesAsync);
            ClearFiltersCommand = new FAMvxAsyncCommand(ClearFiltersAsync);
            CancelCommand = new FAMvxAsyncCommand(CancelAsync);
            DoneCommand = new FAMvxAsyncCommand(DoneAsync);

            MessageViewModelComponent = messageViewModelComponent;

            ViewName = Strings.Filters;

            _jsonServiceSettings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };
        }

        /// <summary>
        /// Must run before Initialize and before any header or visibility property is read, since
        /// those depend on _parameters and _strategy.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            _strategy = _catchStatsStrategyFactory.Create(parameter.CatchStatsStrategyBundle);
            _listBuilder.Prepare(parameter.EntityType);
            ViewNameForScreenTracking = parameter?.ViewNameForScreenTracking ?? "Post Filters";
            // When no filter was passed in, a new empty CatchStatsFilter is used, so
            // _parameterFilters is never null after this line.
            _parameterFilters = parameter.Filters ?? CreateClearFilters();
            // Edits go to the Clone() result held in _filters. _parameterFilters keeps the
            // instance that CancelAsync hands back.
            _filters = _parameterFilters.Clone();
            MessageViewModelComponent.Initialize(this);
        }

        private CatchStatsFilter CreateClearFilters() => new CatchStatsFilter();

        /// <summary>
        /// Exceptions are logged and the message component is hidden instead of being shown.
        /// </summary>
        public override async Task Initialize()
        {
            try
            {
                // Without Prepare there is no strategy or filter to load from, so initialization
                // stops here.
                if (_parameters == null)
                {
                    return;
                }

                await base.Initialize();

                // LoadDataAsync returns before the section loaders finish. These notifications
                // therefore reflect only the selections already present in _filters, not the
                // loaded options.
                await LoadDataAsync();
                await RaisePropertyChanged(() => DateSelectedCountText);
                await RaisePropertyChanged(() => SpeciesSelectedCountText);
                await RaisePropertyChanged(() => WatersSelectedCountText);
                await RaisePropertyChanged(() => GearSelectedCountText);
                await RaisePropertyChanged(() => WaypointTypesSelectedCountText);
                await RaisePropertyChanged(() => TechniquesSelectedCountText);
                await RaisePropertyChanged(() => HasCustomDatesFilter);
                await RaisePropertyChanged(() => HasMonthFilter);
                await RaisePropertyChanged(() => HasYearFilter);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                MessageViewModelComponent.ShowMessage = false;
            }
        }

        /// <summary>
        /// Example: a count of 2 gives "2 " followed by Strings.Selected, and a count of 0 gives an
        /// empty string, so no label shows.
        /// </summary>
        private string GetSelectedCountText(int count)
        {
            return count > 0 ? $"{count} {Strings.Selected}" : "";
        }

        /// <summary>
        /// When the view is finishing and the close completion source is still in progress, it is
        /// cancelled before the base teardown runs.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            ExecuteProtected(() =>
            {
                if (viewFinishing && CloseCompletionSource.IsInProgress())
                {
                    CloseCompletionSource?.TrySetCanceled();
                }

                base.ViewDestroy(viewFinishing);
            });
        }

        /// <summary>
        /// The six loaders are started without being awaited, so they run concurrently and may
        /// finish in any order. Each one guards itself with its own try/catch and loading flag.
        /// </summary>
        protected override Task LoadDataAsync()
        {
            MessageViewModelComponent.ShowMessage = false;
            LoadDatesDataAsync().FireAndForget();
            LoadSpeciesDataAsync().FireAndForget();
            LoadWatersDataAsync().FireAndForget();
            LoadTechniquesDataAsync().FireAndForget();
            LoadGearDataAsync().FireAndForget();
            LoadWaypointTypesAsync().FireAndForget();

            // Pushes the incoming catch-and-release and trophy values through the same setters the
            // commands use, so the bound values and _filters agree from the start.
            ChangeCatchAndRelease(_filters.CatchAndRelease);
            ChangeTrophyCatch(_filters.IsTrophyCatch);
            return base.LoadDataAsync();
        }

        /// <summary>
        /// Starts the date component's initialization without awaiting it.
        /// </summary>
        protected async Task LoadDatesDataAsync()
        {
            try
            {
                LoadYearsDataAsync().FireAndForget();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
        }

        /// <summary>
        /// Hands the working filter to the date component, which builds its year and month choices
        /// from it.
        /// </summary>
        protected async Task LoadYearsDataAsync()
        {
            try
            {
                await DateFilterSelectorViewModelComponent.Initialize(_filters);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
        }

        /// <summary>
        /// Fetches only the species options from the strategy, stores them, rebuilds Species, and
        /// then notifies the picker and toggle visibility that depend on them.
        /// </summary>
        protected async Task LoadSpeciesDataAsync()
        {
            try
            {
                // The early return sits inside try, so the finally block still clears the loading
                // flag for sections that don't apply.
                if (!CanShowSpeciesPicker)
                {
                    return;
                }

                IsLoadingSpecies = true;
                var response = await _strategy.GetFilterOptions(FilterOptionFlags.FishSpecies, AliveToken);
                // A null response list becomes an empty list, so later Count checks and the list
                // builder always receive a list.
                _filtersOptions.FishSpecies = response.FishSpecies ?? Enumerable.Empty<FishSpeciesCatchStatsModel>().ToList();

                await ListFishSpeciesAsync();

                await RaisePropertyChanged(() => ShowSpeciesPicker);
                await RaisePropertyChanged(() => ShowAllToggleSpecies);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
            finally
            {
                IsLoadingSpecies = false;
            }
        }

        protected async Task LoadWatersDataAsync()
        {
            try
            {
                if (!CanShowWatersPicker)
                {
                    return;
                }

                // Same flow as species, but for bodies of water and the Waters collection.
                IsLoadingWaters = true;
                var response = await _strategy.GetFilterOptions(FilterOptionFlags.BodiesOfWater, AliveToken);
                _filtersOptions.BodiesOfWater = response.BodiesOfWater ?? Enumerable.Empty<BodyOfWaterCatchStatsModel>().ToList();

                await ListBodiesOfWaterAsync();

                await RaisePropertyChanged(() => ShowWatersPicker);
                await RaisePropertyChanged(() => ShowAllToggleWaters);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
            finally
            {
                IsLoadingWaters = false;
            }
        }

        /// <summary>
        /// Loads gear products, fills Gears, and builds the category tags that
        /// GearCategorySeletedAsync later filters by.
        /// </summary>
        protected async Task LoadGearDataAsync()
        {
            try
            {
                if (!CanShowGearPicker)
                {
                    return;
                }

                IsLoadingGear = true;
                var response = await _strategy.GetFilterOptions(FilterOptionFlags.TackleGearProducts, AliveToken);
                _filtersOptions.TackleGearProducts = response.TackleGearProducts ?? Enumerable.Empty<TackleGearCatchStatsModel>().ToList();

                // Built directly with showAll false and the full product list, because no category
                // has been selected at this point.
                var productListItems = BuildCatchStatsList(_filtersOptions.TackleGearProducts, _filters.TackleGearProductIds, false);
                await Gears.SwitchToAsync(productListItems, AliveToken);

                // Products are grouped by their Category id and each id is resolved through
                // TackleGearCategoryModel.FromId. Ids that resolve to null produce no tag.
                // Example: products in categories 1, 1 and 2 give two groups and, if both resolve,
                // two tags.
                var itemsGrouped = _filtersOptions.TackleGearProducts.GroupBy(c => c.Category).Select(catId => new { catId, cat = TackleGearCategoryModel.FromId(catId.Key) }).Where(a => a.cat != null);
                List<TackleGearCategoryTag> tags = itemsGrouped.Select(a => new TackleGearCategoryTag { Category = new IdDescription<int> { Id = a.cat.Id, Description = a.cat.Name } }).ToList();
                // An "All" tag is placed first and starts selected. The other tags start with
                // their default selection state.
                TackleGearCategoryTag allTag = TackleGearCategoryTag.CreateAll();
                allTag.Selected = true;
                tags.Insert(0, allTag);
                GearCategories = tags;
                await RaisePropertyChanged(() => GearCategories);

                await RaisePropertyChanged(() => ShowGearPicker);
                await RaisePropertyChanged(() => ShowAllToggleGear);
                await RaisePropertyChanged(() => ShowGearTags);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
            finally
            {
                IsLoadingGear = false;
            }
        }

        /// <summary>
        /// Only applies to Waypoint screens. It stores the waypoint type options and rebuilds the
        /// eight category tag lists.
        /// </summary>
        protected async Task LoadWaypointTypesAsync()
        {
            try
            {
                if (!CanShowWaypointTypePicker)
                {
                    return;
                }

                IsLoadingWaypoints = true;
                var response = await _strategy.GetFilterOptions(FilterOptionFlags.WaypointTypes, AliveToken);
                // A null response becomes an empty list, so every category list is cleared rather
                // than left stale.
                _filtersOptions.WaypointTypes = response.WaypointTypes ?? new List<WaypointCatchStatsModel>();

                // Picker visibility is raised before the lists are built. Each category's own Show
                // property is raised inside BuildTagList.
                await RaisePropertyChanged(() => ShowWaypointTypePicker);
                await ListWaypointsAsync();

            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
            finally
            {
                IsLoadingWaypoints = false;
            }
        }

        /// <summary>
        /// Same flow as species, but for fishing techniques and the Techniques collection.
        /// </summary>
        protected async Task LoadTechniquesDataAsync()
        {
            try
            {
                if (!CanShowTechniquePicker)
                {
                    return;
                }

                IsLoadingTechniques = true;
                var response = await _strategy.GetFilterOptions(FilterOptionFlags.FishingTechniques, AliveToken);
                // Unlike the other loaders, this does not replace a null response list with an
                // empty one.
                _filtersOptions.FishingTechniques = response.FishingTechniques;

                await ListTechniquesAsync();

                await RaisePropertyChanged(() => ShowTechniquePicker);
                await RaisePropertyChanged(() => ShowAllToggleTechniques);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
            finally
            {
                IsLoadingTechniques = false;
            }
        }

        /// <summary>
        /// A picked end date clears any month and year selections, so a custom day range and month
        /// or year filters are never active together.
        /// </summary>
        private async Task ChangeDayToAsync()
        {
            var newDate = await _commonPickers.SelectDateAsync("End  Date", _filters.DayTo);
            if (newDate.HasValue)
            {
                _filters.DayTo = newDate.Value;
                _filters.Months.Clear();
                _filters.Years.Clear();
            }
            else
            {
                // A result with no value removes only the end bound and leaves the start date as
                // it was.
                _filters.DayTo = null;
            }

            await RaisePropertyChanged(() => DateSelectedCountText);
            await RaisePropertyChanged(() => DayToText);
            await RaisePropertyChanged(() => HasCustomDatesFilter);
            await RaisePropertyChanged(() => HasMonthFilter);
            await RaisePropertyChanged(() => HasYearFilter);
        }

        /// <summary>
        /// Same as ChangeDayToAsync but for the start bound. A picked date clears months and years,
        /// and a result with no value clears DayFrom.
        /// </summary>
        private async Task ChangeDayFromAsync()
        {
            var newDate = await _commonPickers.SelectDateAsync("Start Date", _filters.DayFrom);
            if (newDate.HasValue)
            {
                _filters.DayFrom = newDate.Value;
                _filters.Months.Clear();
                _filters.Years.Clear();
            }
            else
            {
                _filters.DayFrom = null;
            }

            await RaisePropertyChanged(() => DateSelectedCountText);
            await RaisePropertyChanged(() => DayFromText);
            await RaisePropertyChanged(() => HasCustomDatesFilter);
            await RaisePropertyChanged(() => HasMonthFilter);
            await RaisePropertyChanged(() => HasYearFilter);
        }

        /// <summary>
        /// Resets every section to an empty filter, rebuilds all lists against it, and shows a
        /// short alert when done.
        /// </summary>
        private Task ClearFiltersAsync()
        {
            return ExecuteProtected(async () =>
            {
                // Ignored while any loader is running, so a loader can't repopulate lists from the
                // old filter after they have been cleared.
                if(IsLoading)
                {
                    return;
                }

                // Replaces the instance rather than clearing it in place, so _parameterFilters and
                // anything else holding the old _filters are left alone.
                _filters = CreateClearFilters();
                await ListFishSpeciesAsync();
                await ListBodiesOfWaterAsync();
                await ListGearsAsync();
                await ListTechniquesAsync();
                await ListWaypointsAsync();
                // The date component is handed the new instance, since the previous one is no
                // longer the working filter.
                await DateFilterSelectorViewModelComponent.Initialize(_filters);

                // Passing null resets both the bound values and the matching fields on the new
                // filter.
                ChangeCatchAndRelease(null);
                ChangeTrophyCatch(null);

                await RaisePropertyChanged(() => DateSelectedCountText);
                await RaisePropertyChanged(() => SpeciesSelectedCountText);
                await RaisePropertyChanged(() => WatersSelectedCountText);
                await RaisePropertyChanged(() => GearSelectedCountText);
                await RaisePropertyChanged(() => WaypointTypesSelectedCountText);
                await RaisePropertyChanged(() => TechniquesSelectedCountText);
                await RaisePropertyChanged(() => HasCustomDatesFilter);
                await RaisePropertyChanged(() => HasMonthFilter);
                await RaisePropertyChanged(() => HasYearFilter);

                UserInteraction.LowPriorityAlert("All filters have been reset to defaults", AlertLength.Long);
            });
        }

        /// <summary>
        /// Match predicate passed to Switch. Items are paired by Id when both implement IId, and
        /// otherwise by reference.
        /// </summary>
        private static bool IsItemMatch(IListItem a, IListItem b)
        {
            if (a is IId aId && b is IId bId)
            {
                return aId.Id == bId.Id;
            }

            return a == b;
        }

        /// <summary>
        /// Update predicate passed to Switch. A matched pair counts as changed only when both are
        /// selectable and their IsSelected values differ.
        /// </summary>
        private static bool IsUpdate(IListItem a, IListItem b)
        {
            if (a is ISelectableListItem aSelectable && b is ISelectableListItem bSelectable)
            {
                return aSelectable.IsSelected != bSelectable.IsSelected;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds Techniques through a batch Switch, using IsItemMatch and IsUpdate to compare
        /// the new list with the current items.
        /// </summary>
        private Task ListTechniquesAsync()
        {
            return Techniques.BatchUpdate()
                .Switch(BuildCatchStatsList(_filtersOptions.FishingTechniques, _filters.FishingTechniques, _showingAllTechniques), IsItemMatch, IsUpdate)
                .ApplyAsync(AliveToken);
        }

        /// <summary>
        /// Unlike the other List methods, this works on the current category's subset of products
        /// and selected ids, not on the full gear lists.
        /// </summary>
        private async Task ListGearsAsync()
        {
            var products = GetTackleGearCurrentCategoryProducts().ToList();
            var productIds = GetTackleGearCurrentCategorySelectedProductsIds().ToList();

            await Gears.BatchUpdate()
                .Switch(BuildCatchStatsList(products, productIds, _showingAllGear), IsItemMatch, IsUpdate)
                .ApplyAsync(AliveToken);
        }

        private Task ListBodiesOfWaterAsync()
        {
            return Waters.BatchUpdate()
                .Switch(BuildCatchStatsList(_filtersOptions.BodiesOfWater, _filters.BodyOfWaterIds, _showingAllWaters), IsItemMatch, IsUpdate)
                .ApplyAsync(AliveToken);
        }

        private Task ListFishSpeciesAsync()
        {
            return Species.BatchUpdate()
                .Switch(BuildCatchStatsList(_filtersOptions.FishSpecies, _filters.FishSpeciesIds, _showingAllSpecies), IsItemMatch, IsUpdate)
                .ApplyAsync(AliveToken);
        }

        /// <summary>
        /// The eight waypoint categories are built concurrently, each into its own collection and
        /// raising its own Show property by name.
        /// </summary>
        private async Task ListWaypointsAsync()
        {
            await Task.WhenAll(
                BuildTagList(WaypointsMarkers, WaypointTypeCategory.Marker, "ShowWaypointsMarkers"),
                BuildTagList(WaypointsFishing, WaypointTypeCategory.Fishing, "ShowWaypointsFishing"),
                BuildTagList(WaypointsDiving, WaypointTypeCategory.Diving, "ShowWaypointsDiving"),
                BuildTagList(WaypointsSighting, WaypointTypeCategory.Sighting, "ShowWaypointsSighting"),
                BuildTagList(WaypointsWaterFeatures, WaypointTypeCategory.WaterFeatures, "ShowWaypointsWaterFeatures"),
                BuildTagList(WaypointsAmenities, WaypointTypeCategory.Amenities, "ShowWaypointsAmenities"),
                BuildTagList(WaypointsAccessPoint, WaypointTypeCategory.AccessPoint, "ShowWaypointsAccessPoint"),
                BuildTagList(WaypointsUnderwaterStructure, WaypointTypeCategory.UnderwaterStructure, "ShowWaypointsUnderwaterStructure")
                );
        }

        /// <summary>
        /// Requires a non-null type, because .Value is read from the nullable without a check.
        /// </summary>
        private bool IncludeWaypoint(WaypointType? waypointType, WaypointTypeCategory category)
        {
            return category.Contains(waypointType.Value);
        }

        /// <summary>
        /// Returns the options whose type belongs to the given category, or an empty list when no
        /// waypoint options are loaded.
        /// </summary>
        private IEnumerable<WaypointCatchStatsModel> GetWaypointCurrentCategoryTypes(WaypointTypeCategory category)
        {
            return _filtersOptions.WaypointTypes?.Where(m => IncludeWaypoint(m.Type, category)) ?? new List<WaypointCatchStatsModel>();
        }

        /// <summary>
        /// Flips the expanded state, rebuilds the list with the new take count, and refreshes the
        /// toggle label. Nothing happens while techniques are still loading.
        /// </summary>
        private Task ToggleShowAllTechniquesAsync()
        {
            return ExecuteProtected(async () =>
            {
                if(IsLoadingTechniques)
                {
                    return;
                }

                // The field is read before the setter runs, so this negates the current state and
                // notifies through ShowingAllTechniques.
                ShowingAllTechniques = !_showingAllTechniques;
                await ListTechniquesAsync();
                await RaisePropertyChanged(() => ShowAllTechniquesToggleText);
            });
        }


        /// <summary>
        /// Same flow for gear. The rebuild keeps the current category filter in place.
        /// </summary>
        private Task ToggleShowAllGearAsync()
        {
            return ExecuteProtected(async () =>
            {
                if (IsLoadingGear)
                {
                    return;
                }

                ShowingAllGear = !_showingAllGear;
                await ListGearsAsync();
                await RaisePropertyChanged(() => ShowAllGearToggleText);
            });
        }

        private Task ToggleShowAllWatersAsync()
        {
            return ExecuteProtected(async () =>
            {
                if (IsLoadingWaters)
                {
                    return;
                }

                ShowingAllWaters = !_showingAllWaters;
                await ListBodiesOfWaterAsync();
                await RaisePropertyChanged(() => ShowAllWatersToggleText);
            });
        }

        private Task ToggleShowAllSpeciesAsync()
        {
            return ExecuteProtected(async () =>
            {
                if(IsLoadingSpecies)
                {
                    return;
                }

                ShowingAllSpecies = !_showingAllSpecies;
                await ListFishSpeciesAsync();
                await RaisePropertyChanged(() => ShowAllSpeciesToggleText);
            });
        }

        /// <summary>
        /// Works out which collection, selected-id list and count label the tapped item belongs to
        /// from its concrete list item type, then toggles it.
        /// </summary>
        private Task ToggleEntitySelectedAsync(IListItem listItem)
        {
            return ExecuteProtected(async () =>
            {
                FAObservableCollection<IListItem> itemList = null;
                List<string> selectedItems = null;
                string countTextPropertyName = null;

                // Each branch ties one item type to its section. Example: a species item edits
                // _filters.FishSpeciesIds and refreshes SpeciesSelectedCountText.
                if (listItem is FishSpeciesCatchStatsListItem)
                {
                    itemList = Species;
                    selectedItems = _filters.FishSpeciesIds;
                    countTextPropertyName = nameof(SpeciesSelectedCountText);
                }
                else if (listItem is BodyOfWaterCatchStatsListItem)
                {
                    itemList = Waters;
                    selectedItems = _filters.BodyOfWaterIds;
                    countTextPropertyName = nameof(WatersSelectedCountText);
                }
                else if (listItem is TackleGearCatchStatsListItem)
                {
                    itemList = Gears;
                    selectedItems = _filters.TackleGearProductIds;
                    countTextPropertyName = nameof(GearSelectedCountText);
                }
                else if (listItem is TechniqueCatchStatsListItem)
                {
                    itemList = Techniques;
                    selectedItems = _filters.FishingTechniques;
                    countTextPropertyName = nameof(TechniquesSelectedCountText);
                }

                // The id is lowercased before it is added or removed, so the stored selections
                // hold the lowercase form.
                var catchStatItem = listItem as ICatchStatsListItem;
                ToggleListSelection(catchStatItem.Id.ToLower(), catchStatItem, selectedItems);
                // The item is replaced with itself, matched by Id, so that the view redraws its
                // new IsSelected state.
                await itemList.ReplaceFirstAsync(i => (i as ICatchStatsListItem)?.Id == catchStatItem.Id, listItem, AliveToken);

                await RaisePropertyChanged(countTextPropertyName);
            });
        }

        /// <summary>
        /// Closes with _parameterFilters, so none of the edits made on this screen reach the
        /// caller.
        /// </summary>
        private Task CancelAsync()
        {
            return ExecuteProtected(async () =>
            {
                await NavigationService.Close(this, _parameterFilters);
            });
        }

        /// <summary>
        /// Deselects every other category tag, marks the chosen one, records it for
        /// IncludeGearItem, and rebuilds Gears for that category.
        /// </summary>
        private Task GearCategorySeletedAsync(ISearchTag gearCategory)
        {
            return ExecuteProtected(async () =>
            {
                foreach (var c in GearCategories.Where(c => c.Selected && c != gearCategory))
                {
                    c.Selected = false;
                }

                gearCategory.Selected = true;
                _selectedTackleGearCategory = gearCategory;
                await ListGearsAsync();
                await RaisePropertyChanged(() => ShowAllToggleGear);
            });
        }

        /// <summary>
        /// Looks up the product by id, ignoring case. An id with no matching product passes null to
        /// the model overload.
        /// </summary>
        private bool IncludeGearItem(string id) => IncludeGearItem(_filtersOptions.TackleGearProducts?.FirstOrDefault(m => string.Equals(m.Id, id, StringComparison.InvariantCultureIgnoreCase)));
        /// <summary>
        /// With no category chosen yet, every product is included. Once a category is chosen, a
        /// product passes only if the chosen tag is a TackleGearCategoryTag and reports the same
        /// category.
        /// </summary>
        private bool IncludeGearItem(TackleGearCatchStatsModel model)
        {
            if(_selectedTackleGearCategory != null)
            {
                var selectedCat = _selectedTackleGearCategory as TackleGearCategoryTag;
                return selectedCat != null && model != null
                    && selectedCat.HasSameCategory(model.Category);
            }

            return true;
        }
        /// <summary>
        /// Selected gear ids are filtered lazily, so each enumeration re-checks them against the
        /// category selected at that moment.
        /// </summary>
        private IEnumerable<string> GetTackleGearCurrentCategorySelectedProductsIds()
        {
            return _filters.TackleGearProductIds.Where(id => IncludeGearItem(id));
        }

        /// <summary>
        /// Returns the products in the current category, or an empty list when no gear options are
        /// loaded.
        /// </summary>
        private IEnumerable<TackleGearCatchStatsModel> GetTackleGearCurrentCategoryProducts()
        {
            return _filtersOptions.TackleGearProducts?.Where(m => IncludeGearItem(m)) ?? new List<TackleGearCatchStatsModel>();
        }

        /// <summary>
        /// Example: with 10 built items and 5 selected ids, of which 4 match items, the result is
        /// max(3, 4) = 4.
        /// </summary>
        private int GetMaxItemsToShow(List<ICatchStatsListItem> listItems, List<string> selectedOptions)
        {
            // Only selected ids that match a built item count, so stale selections missing from
            // the options don't widen the collapsed list. The Id comparison here ignores case.
            var selectedListItemsCount = selectedOptions?.Where(id => listItems.Any(i => string.Equals(i.Id, id, StringComparison.InvariantCultureIgnoreCase))).Count() ?? 0;
            return Math.Max(DEFAULT_DISPLAY_ITEMS_ROW, selectedListItemsCount);
        }

        /// <summary>
        /// Raw-count overload used by the ShowAllToggle properties. Example: 1 selected gives 3,
        /// and 6 selected gives 6.
        /// </summary>
        private int GetMaxItemsToShow(int selectedCount)
        {
            return Math.Max(DEFAULT_DISPLAY_ITEMS_ROW, selectedCount);
        }

        /// <summary>
        /// Returns the edited working filter to the caller.
        /// </summary>
        private async Task DoneAsync()
        {
            await NavigationService.Close(this, _filters);
        }

        /// <summary>
        /// Sets the bound value and the filter field together, so the view and _filters can't drift
        /// apart.
        /// </summary>
        private void ChangeCatchAndRelease(string value)
        {
            ExecuteProtected(() =>
            {
                CatchReleaseValue = value;
                _filters.CatchAndRelease = value;
            });
        }

        private void ChangeTrophyCatch(string value)
        {
            ExecuteProtected(() =>
            {
                TrophyCatchValue = value;
                _filters.IsTrophyCatch = value;
            });
        }

        /// <summary>
        /// Decides whether to add or remove based on the item's state before the toggle, then flips
        /// that state. Example: an unselected item has its value added and becomes selected.
        /// </summary>
        private void ToggleListSelection<T>(T selectedValue, ISelectableListItem item, IList<T> selectedItems)
        {
            if (item.IsSelected)
            {
                selectedItems.Remove(selectedValue);
            }
            else
            {
                selectedItems.Add(selectedValue);
            }

            // The flip happens after the list update, so IsSelected and the list stay in step only
            // if they agreed before the call.
            item.IsSelected = !item.IsSelected;
        }

        /// <summary>
        /// The strategy's template receives the word Less or All as argument 0 and the entity name
        /// as argument 1.
        /// </summary>
        private string GetShowAllEntityToggleText(string entityName, bool showingAll)
        {
            return string.Format(_strategy.FilterToggleAllTemplate, showingAll ? Strings.Less : Strings.All, entityName);
        }

        /// <summary>
        /// Builds list items ordered with selected items first and then by Total, marks them
        /// selected, and trims the list unless showAll is set.
        /// </summary>
        private IEnumerable<ICatchStatsListItem> BuildCatchStatsList<T>(List<T> modelList, List<string> selectedOptions, bool showAll)
            where T : CatchStatsModel
        {
            if(modelList.EmptyOrNull())
            {
                return Enumerable.Empty<ICatchStatsListItem>();
            }

            // all species; checked species
            var listItems = modelList
                    .OrderByDescending(m => selectedOptions?.Any(s => s.Equals(m.Id, StringComparison.InvariantCultureIgnoreCase)) ?? null) // selected first
                    .ThenByDescending(m => m.Total) // order by most used
                    .Select(m => _listBuilder.BuildListItem(m, isSelectionEnabled: true))
                    .ToList();

            // when selected items is null, then filters are reset by user
            if (selectedOptions != null)
            {
                // Matches ids against items ignoring case and marks each match selected. Ids with
                // no matching item are skipped.
                selectedOptions?.ForEach(id =>
                {
                    var selectedItem = listItems.FirstOrDefault(i => i.Id.Equals(id, StringComparison.InvariantCultureIgnoreCase));
                    if (selectedItem != null)
                    {
                        selectedItem.IsSelected = true;
                    }
                });
            }
            else
            {
                // With no selection list, every item is explicitly cleared, since the built items
                // may carry their own selection state.
                listItems.ForEach(i => i.IsSelected = false);
            }

            // limit displayed items
            var takeCount = showAll ? listItems.Count : GetMaxItemsToShow(listItems, selectedOptions);
            // Example: 10 options with 2 selected and showAll false gives max(3, 2) = 3 items,
            // namely the 2 selected ones and then the highest Total.
            return listItems.Take(takeCount);
        }

        /// <summary>
        /// Turns waypoint type options into tag items whose Selected state comes from a
        /// case-insensitive match against selectedOptions. Each tag's command passes the tag itself
        /// to selectedAction.
        /// </summary>
        private IEnumerable<TagListItem> BuildTagsList<T>(List<T> modelList, List<string> selectedOptions, Func<TagListItem, Task> selectedAction)
            where T : CatchStatsModel
        {
            // A null or empty option list yields an empty array, which clears the target
            // collection when it is switched in.
            if (modelList?.Any() != true)
            {
                return Array.Empty<TagListItem>();
            }

            // The projection is deferred, so each enumeration creates new TagListItem instances
            // with new commands.
            return modelList.Select(m => new
                                    {
                                        m,
                                       isSelected = selectedOptions?.Any(s => s.Equals(m.Id, StringComparison.InvariantCultureIgnoreCase)) == true
                                    })
                                .Select(a => new
                                {
                                    a,
                                    item = new TagListItem
                                    {
                                        Id = a.m.Id,
                                        Name = a.m.Name,
                                        Selected = a.isSelected,
                                    }
                                })
                                .Select(a =>
                                {
                                    // Concurrent executions are allowed, so rapid taps are not
                                    // dropped. A null selectedAction makes the command do nothing.
                                    a.item.SelectCommand = new MvxAsyncCommand(() => selectedAction?.Invoke(a.item), allowConcurrentExecutions: true);
                                    return a.item;
                                });
        }

        /// <summary>
        /// Rebuilds one waypoint category collection and then raises the Show property named by
        /// showProperty. That string has to match the property name exactly.
        /// </summary>
        private async Task BuildTagList(FAObservableCollection<TagListItem> list, WaypointTypeCategory category, string showProperty)
        {
            await list.BatchUpdate()
                .Switch(BuildTagsList(GetWaypointCurrentCategoryTypes(category).ToList(), _filters.WaypointTypes, async listItem =>
                {
                    // Waypoint ids are added or removed as they come, without the lowercasing used
                    // for the other sections.
                    ToggleListSelection(listItem.Id, listItem, _filters.WaypointTypes);
                    await list.NotifyItemRefreshedAsync(listItem, AliveToken);
                })
                ).ApplyAsync(AliveToken);

            // Raised after the switch, so the Show property sees the collection's new Count.
            await RaisePropertyChanged(showProperty);
        }

        public enum Feature
        {
            CatchStats = 0,
            Galleries,
            LocalIntel
        }

        public enum YesNoOptions
        {
            All = 0,
            Yes,
            No,
        }

        /// <summary>
        /// Navigation input for Prepare. It holds the strategy bundle, an optional starting filter,
        /// an optional screen tracking name, and the entity type that controls which pickers apply.
        /// </summary>
        public class Parameters
        {
            public ICatchStatsStrategyBundle CatchStatsStrategyBundle { get; set; }
            public CatchStatsFilter Filters { get; set; }
            public string ViewNameForScreenTracking { get; set; }
            /// <summary>
            /// Defaults to Catch, so callers that don't set it get the catch-specific pickers.
            /// </summary>
            public EntityType EntityType { get; set; } = EntityType.Catch;
        }
    }
}
