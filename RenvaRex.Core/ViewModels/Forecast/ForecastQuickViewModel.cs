/*
 * Loads one day's forecast summary for one place and turns it into the card list. LoadAsync
 * resolves the place and builds a location key from latitude and longitude. It reads the forecast
 * cache for that date and key, fetches from the forecast service on a miss, and caches a
 * successful result. Each forecast type is then handed to its builder from the strategy factory;
 * if the load failed, every type gets an error card instead. Changing the day, refreshing and
 * tapping an error card all rerun LoadAsync, and the last summary is kept for the detail screen
 * that a reading card opens.
 */
using System.Globalization;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Forecast;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.ViewModels.Forecast.BuildQuickView;
using RenvaRex.Core.ViewModels.Forecast.Cache;
using RenvaRex.Core.ViewModels.Forecast.Items;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Forecast
{
    /// <summary>
    /// The forecast overview: one card per forecast type for a place on the selected date. The
    /// place is the one passed in, else the device's last known location. A card opens the detail
    /// of its forecast; an error card retries the load.
    /// </summary>
    public class ForecastQuickViewModel : BaseViewModel, IMvxViewModel<ForecastQuickViewModel.Parameters>
    {
        private readonly IForecastService _forecastService;
        private readonly IForecastCache _forecastCache;
        private readonly IForecastQuickViewBuilderStrategyFactory _strategyFactory;
        private readonly ISelectedDateService _selectedDateService;
        private readonly ILocationService _locationService;
        /// <summary>
        /// Set by Prepare or else by the first LoadAsync; once set, it is kept across date changes
        /// and reloads.
        /// </summary>
        private Coordinate _coordinates;
        /// <summary>
        /// The summary behind the current cards, or null after a failed load; CardClick hands it to
        /// the detail screen.
        /// </summary>
        private ForecastSummary _forecastSummary;
        /// <summary>
        /// True until a load finds no place, so the no-location state does not show before the
        /// first load.
        /// </summary>
        private bool _hasLocation = true;

        public ForecastQuickViewModel(
            ICoreServices coreServices,
            IForecastService forecastService,
            IForecastCache forecastCache,
            IForecastQuickViewBuilderStrategyFactory strategyFactory,
            ISelectedDateService selectedDateService,
            ILocationService locationService) : base(coreServices)
        {
            _forecastService = forecastService;
            _forecastCache = forecastCache;
            _strategyFactory = strategyFactory;
            _selectedDateService = selectedDateService;
            _locationService = locationService;

            CardClickCommand = new FAMvxAsyncCommand<IForecastCardItemViewModel>(CardClick);
            // Both day commands step the selected date by one day through ChangeDate, which also
            // reloads.
            NextDayCommand = new FAMvxAsyncCommand(() => ChangeDate(1));
            PreviousDayCommand = new FAMvxAsyncCommand(() => ChangeDate(-1));
            // Refresh also goes through the cache first, so a summary already cached for this day
            // and place is shown again rather than fetched again.
            RefreshCommand = new FAMvxAsyncCommand(() => ExecuteProtected(LoadAsync));

            ViewName = ViewNameForScreenTracking = "Forecast";
            ShouldTrackScreenView = true;
        }

        public FAObservableCollection<IForecastCardItemViewModel> Cards { get; } = new FAObservableCollection<IForecastCardItemViewModel>();

        public Coordinate Coordinates => _coordinates;

        /// <summary>
        /// Stripping the time of day lets SelectedDateText compare with DateTime.Today and lets the
        /// cache be looked up by whole days.
        /// </summary>
        public DateTime SelectedDate => _selectedDateService.SelectedDate.Date;

        /// <summary>
        /// The invariant culture keeps English abbreviated weekday and month names whatever the
        /// device language.
        /// </summary>
        public string SelectedDateText => SelectedDate == DateTime.Today
            ? "Today"
            : SelectedDate.ToString("ddd, MMM d", CultureInfo.InvariantCulture);

        /// <summary>
        /// False when no place was passed and the device has no known location, so no forecast
        /// can be loaded.
        /// </summary>
        public bool HasLocation
        {
            get => _hasLocation;
            private set => SetProperty(ref _hasLocation, value);
        }

        public IMvxAsyncCommand<IForecastCardItemViewModel> CardClickCommand { get; }
        public IMvxAsyncCommand NextDayCommand { get; }
        public IMvxAsyncCommand PreviousDayCommand { get; }
        public IMvxAsyncCommand RefreshCommand { get; }

        public void Prepare(Parameters parameter)
        {
            // A null parameter leaves no place, so LoadAsync falls back to the last known
            // location.
            _coordinates = parameter?.Coordinates;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await ExecuteProtected(LoadAsync);
        }

        private async Task LoadAsync()
        {
            // Queried only when no place is known; the result is kept, so later loads stay on that
            // place.
            _coordinates ??= _locationService.GetLastKnownLocation(null);
            HasLocation = _coordinates != null;
            if (!HasLocation)
            {
                // Empties the list so that no cards from an earlier place or day stay on screen.
                await Cards.SwitchToAsync(new List<IForecastCardItemViewModel>(), AliveToken);
                return;
            }

            var date = SelectedDate;
            // The invariant culture keeps a dot as the decimal separator, so the key is the same
            // in every locale: latitude 59.91 and longitude 10.75 give "59.91,10.75".
            var locationId = string.Format(CultureInfo.InvariantCulture, "{0},{1}", _coordinates.Latitude, _coordinates.Longitude);

            var summary = _forecastCache.GetData(date, locationId);
            if (summary == null)
            {
                try
                {
                    // A cancellation of AliveToken is not caught below and ends the load; any
                    // other failure leaves summary null.
                    summary = await _forecastService.GetForecastSummaryAsync(_coordinates, date, AliveToken);
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    // A day that failed to load shows its error cards below; their Retry asks again.
                }

                // Only a successful result is cached, so a failed day is fetched again on the next
                // load.
                if (summary != null)
                {
                    _forecastCache.CacheData(summary, date, locationId);
                }
            }

            _forecastSummary = summary;

            // With no summary, every enum value gets an error card, including any type without a
            // builder; otherwise a type without a builder yields null and is dropped.
            var cards = summary == null
                ? Enum.GetValues<ForecastType>().Select(BuildErrorCard).ToList()
                : Enum.GetValues<ForecastType>().Select(type => BuildCard(type, summary, date)).Where(c => c != null).ToList();

            await Cards.SwitchToAsync(cards, AliveToken);
            // Coordinates may just have been filled from the last known location, so the view is
            // told to read it again.
            await RaisePropertyChanged(nameof(Coordinates));
        }

        /// <summary>
        /// A type whose data set is missing from the summary shows as an error card.
        /// </summary>
        private IForecastCardItemViewModel BuildCard(ForecastType type, ForecastSummary summary, DateTime date)
        {
            try
            {
                // A type without a builder gives null here, and LoadAsync filters that card out.
                return _strategyFactory.Create(type)?.Build(summary, date);
            }
            catch (KeyNotFoundException)
            {
                return BuildErrorCard(type);
            }
        }

        /// <summary>
        /// Its Error status is what makes CardClick reload instead of navigating.
        /// </summary>
        private static IForecastCardItemViewModel BuildErrorCard(ForecastType type) => new ForecastCardErrorItemViewModel
        {
            Title = GetTitle(type),
            Subtitle = Strings.Forecast_NoDataShort,
            ActionTitle = Strings.Retry,
            Type = type,
            DataStatus = ForecastDataStatus.Error
        };

        private Task ChangeDate(int days) => ExecuteProtected(async () =>
        {
            // Adds the days to the date-only value, so the stored date is always midnight of the
            // new day.
            _selectedDateService.SelectedDate = SelectedDate.AddDays(days);
            // Both properties are derived from the date service and raise nothing on their own, so
            // they are announced here before the reload.
            await RaisePropertyChanged(nameof(SelectedDate));
            await RaisePropertyChanged(nameof(SelectedDateText));
            await LoadAsync();
        });

        private Task CardClick(IForecastCardItemViewModel card) => ExecuteProtected(async () =>
        {
            // Cards that don't implement the type-status interface, such as ad cards, do nothing
            // when tapped.
            if (card is not IForecastCardItemViewModelTypeStatus typeStatus)
            {
                return;
            }

            if (typeStatus.DataStatus == ForecastDataStatus.Error)
            {
                // An error card retries the whole day, not just its own type.
                await LoadAsync();
                return;
            }

            // Only a reading card opens the detail, and only while a summary is loaded.
            if (card is not ForecastCardItemViewModel || _forecastSummary == null)
            {
                return;
            }

            await NavigationService.Navigate<ForecastDetailViewModel, ForecastDetailViewModel.Parameters>(new ForecastDetailViewModel.Parameters
            {
                Type = typeStatus.Type,
                ForecastSummary = _forecastSummary
            });
        });

        /// <summary>
        /// Also used by ForecastDetailViewModel.Title; a type without a string falls back to its
        /// enum name.
        /// </summary>
        public static string GetTitle(ForecastType type) => type switch
        {
            ForecastType.WeatherForecast => Strings.Forecast_WeatherForecast,
            ForecastType.WindForecast => Strings.Forecast_WindForecast,
            ForecastType.WavesHeight => Strings.Forecast_WavesHeight,
            ForecastType.BarometricPressure => Strings.Forecast_BarometricPressure,
            ForecastType.TidalStates => Strings.Forecast_TidalStates,
            ForecastType.Sun => Strings.Forecast_SunForecast,
            ForecastType.MoonPhase => Strings.Forecast_MoonPhase,
            ForecastType.FishForecast => Strings.Forecast_FishForecast,
            ForecastType.WaterLevel => Strings.Forecast_WaterLevel,
            ForecastType.WaterFlow => Strings.Forecast_WaterFlow,
            _ => type.ToString()
        };

        public class Parameters
        {
            /// <summary>
            /// The place to forecast; null takes the device's last known location.
            /// </summary>
            public Coordinate Coordinates { get; set; }
        }
    }
}
