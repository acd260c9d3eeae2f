/*
 * Shows one forecast type in detail. Prepare stores the type and the summary handed over by the
 * quick view, and Initialize then builds once from them. Build picks a model for the type and has
 * the forecast builder fill it from the summary. The filled model becomes Forecast, and for the
 * hourly kinds its readings are also copied into HourlyForecast. Prepare must run before
 * Initialize, because Build reads only the stored parameters; without a summary nothing is built
 * and Forecast stays null.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Forecast.Build;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Forecast
{
    /// <summary>
    /// The detail of one forecast type, built from the summary the overview loaded. Wind, tide,
    /// fish activity, water level and water flow come with their hourly readings; weather, waves,
    /// pressure, sun and moon with the reading closest to now.
    /// </summary>
    public class ForecastDetailViewModel : BaseViewModel, IMvxViewModel<ForecastDetailViewModel.Parameters>
    {
        private readonly IForecastBuilder _forecastBuilder;
        private Parameters _parameters;
        private IForecastCondition _forecast;
        /// <summary>
        /// Starts empty rather than null, so a bound view has a list before Build runs and still
        /// has one if nothing gets built.
        /// </summary>
        private IEnumerable<IForecastCondition> _hourlyForecast = Enumerable.Empty<IForecastCondition>();

        public ForecastDetailViewModel(ICoreServices coreServices, IForecastBuilder forecastBuilder) : base(coreServices)
        {
            _forecastBuilder = forecastBuilder;
        }

        /// <summary>
        /// Before Prepare, or with null parameters, this gives the enum's default value.
        /// </summary>
        public ForecastType Type => _parameters?.Type ?? default;

        public string Title => ForecastQuickViewModel.GetTitle(Type);

        public IForecastCondition Forecast
        {
            get => _forecast;
            private set => SetProperty(ref _forecast, value);
        }

        /// <summary>
        /// Empty for the types shown without hourly readings.
        /// </summary>
        public IEnumerable<IForecastCondition> HourlyForecast
        {
            get => _hourlyForecast;
            private set => SetProperty(ref _hourlyForecast, value);
        }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            // Uses the enum name, so a wind detail is tracked as "Forecast - WindForecast".
            ViewName = ViewNameForScreenTracking = $"Forecast - {Type}";
            ShouldTrackScreenView = true;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Build is synchronous, so it is wrapped in a completed task to fit ExecuteProtected.
            await ExecuteProtected(() =>
            {
                Build();
                return Task.CompletedTask;
            });
        }

        private void Build()
        {
            var summary = _parameters?.ForecastSummary;
            // With no summary, Forecast stays null and HourlyForecast stays empty.
            if (summary == null)
            {
                return;
            }

            // A type outside these ten cases leaves both properties unset.
            switch (Type)
            {
                case ForecastType.WeatherForecast:
                    Forecast = BuildDaily(new WeatherForecast(), summary);
                    break;
                case ForecastType.WavesHeight:
                    Forecast = BuildDaily(new WavesForecast(), summary);
                    break;
                case ForecastType.BarometricPressure:
                    Forecast = BuildDaily(new BarometricPressureForecast(), summary);
                    break;
                case ForecastType.Sun:
                    Forecast = BuildDaily(new SunForecast(), summary);
                    break;
                case ForecastType.MoonPhase:
                    Forecast = BuildDaily(new MoonForecast(), summary);
                    break;
                case ForecastType.WindForecast:
                    // The hourly kinds use the *Detail models, which implement
                    // IForecastConditionHourly and so carry an HourlyForecast list for the builder
                    // to fill.
                    Forecast = BuildHourly(new WindForecastDetail(), summary);
                    break;
                case ForecastType.TidalStates:
                    Forecast = BuildHourly(new TideForecastDetail(), summary);
                    break;
                case ForecastType.FishForecast:
                    Forecast = BuildHourly(new FishForecastDetail(), summary);
                    break;
                case ForecastType.WaterLevel:
                    Forecast = BuildHourly(new WaterLevelForecastDetail(), summary);
                    break;
                case ForecastType.WaterFlow:
                    Forecast = BuildHourly(new WaterFlowForecastDetail(), summary);
                    break;
            }
        }

        private T BuildDaily<T>(T forecast, ForecastSummary summary) where T : IForecastCondition, new()
        {
            _forecastBuilder.BuildDaily(forecast, summary);
            // Resets the list so that a daily type never shows readings left over from an earlier
            // build.
            HourlyForecast = Enumerable.Empty<IForecastCondition>();
            return forecast;
        }

        private IForecastCondition BuildHourly<T>(IForecastConditionHourly<T> forecast, ForecastSummary summary) where T : IForecastCondition, new()
        {
            _forecastBuilder.BuildHourly(forecast, summary);
            // ToList takes a fixed snapshot of the readings; a null list from the builder becomes
            // an empty one, so the view never binds to null.
            HourlyForecast = forecast.HourlyForecast?.Cast<IForecastCondition>().ToList() ?? new List<IForecastCondition>();
            return forecast;
        }

        /// <summary>
        /// Filled by ForecastQuickViewModel.CardClick with the card's type and the summary it
        /// loaded, so this screen does not fetch anything itself.
        /// </summary>
        public class Parameters
        {
            public ForecastType Type { get; set; }

            public ForecastSummary ForecastSummary { get; set; }
        }
    }
}
