/*
 * Builds the fish-forecast quick-view card for a selected date from the "FishForecast" measures of
 * a `ForecastSummary`. Measures described as minor or major activity are turned into up to two
 * time windows each. The measure closest to the location's current time supplies the card's value.
 * The location's current time of day, moved onto the selected date, is then tested against those
 * windows to pick the condition text and indicator.
 */
using RenvaRex.Core.ViewModels.Forecast.Items;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView;

public class ForecastFishQuickViewBuilderStrategy : IForecastQuickViewBuilderStrategy
{
    private IForecastHelper _forecastHelper;

    public ForecastFishQuickViewBuilderStrategy(IForecastHelper forecastHelper)
    {
        _forecastHelper = forecastHelper;
    }

    public IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate)
    {
        string dataSourceName = "FishForecast";
        var forecast = new ForecastCardItemViewModel();
        // When the status is `Error`, the card is returned with only its status and data source
        // set.
        forecast.DataStatus = dto.DataStatus[dataSourceName];
        forecast.DataSource = dto.DataSources?.GetIfExists(dataSourceName);
        if (forecast.DataStatus != ForecastDataStatus.Error)
        {
            var forecasts = dto.Data.ContainsKey(dataSourceName) ? dto.Data[dataSourceName] : null;
            // Other measures under the same key are excluded here, but they still take part in the
            // closest-to-now lookup below.
            var minorActivityForecasts = forecasts?.Where(m => m.Description == "MinorActivity");
            var majorActivityForecasts = forecasts?.Where(m => m.Description == "MajorActivity");

            DateTime? minorFirstPeriodStart = null;
            DateTime? minorFirstPeriodEnd = null;
            DateTime? minorSecondPeriodStart = null;
            DateTime? minorSecondPeriodEnd = null;

            DateTime? majorFirstPeriodStart = null;
            DateTime? majorFirstPeriodEnd = null;
            DateTime? majorSecondPeriodStart = null;
            DateTime? majorSecondPeriodEnd = null;

            if (minorActivityForecasts != null)
            {
                var minorFirstPeriodMeasure = minorActivityForecasts.FirstOrDefault();
                // The first matching measure gives the first window, and the last one gives the
                // second window only when there are at least two. Any measures between them are
                // ignored.
                var minorSecondPeriodMeasure = minorActivityForecasts.Count() > 1 ? minorActivityForecasts.LastOrDefault() : null;
                if (minorFirstPeriodMeasure != null)
                {
                    minorFirstPeriodStart = minorFirstPeriodMeasure.Date;
                    // The window end is the start plus the measure's value in hours; for example,
                    // a start of 06:00 with a value of 1.5 ends at 07:30.
                    minorFirstPeriodEnd = minorFirstPeriodMeasure.Date.Value.AddHours(minorFirstPeriodMeasure.Value.Value);

                }
                if (minorSecondPeriodMeasure != null)
                {
                    minorSecondPeriodStart = minorSecondPeriodMeasure.Date;
                    minorSecondPeriodEnd = minorSecondPeriodMeasure.Date.Value.AddHours(minorSecondPeriodMeasure.Value.Value);
                }
            }

            if (majorActivityForecasts != null)
            {
                var majorFirstPeriodMeasure = majorActivityForecasts.FirstOrDefault();
                var majorSecondPeriodMeasure = majorActivityForecasts.Count() > 1 ? majorActivityForecasts.LastOrDefault() : null;

                if (majorFirstPeriodMeasure != null)
                {
                    majorFirstPeriodStart = majorFirstPeriodMeasure.Date;
                    majorFirstPeriodEnd = majorFirstPeriodMeasure.Date.Value.AddHours(majorFirstPeriodMeasure.Value.Value);
                }
                if (majorSecondPeriodMeasure != null)
                {
                    majorSecondPeriodStart = majorSecondPeriodMeasure.Date;
                    majorSecondPeriodEnd = majorSecondPeriodMeasure.Date.Value.AddHours(majorSecondPeriodMeasure.Value.Value);
                }

            }

            // This lookup uses every measure under the key, so the card value can come from an
            // activity measure.
            var measure = dto.Data.ContainsKey(dataSourceName) ? _forecastHelper.GetClosestToNowMeasure(dto.Data[dataSourceName], dto.DateTimeOffset) : null;
            forecast.Title = Strings.Forecast_FishForecast;
            forecast.Coordinates = dto.Coordinates;
            forecast.Type = ForecastType.FishForecast;
            forecast.ConditionValue = measure?.Value;
            // The value is shown as a percentage with at most one decimal place, so 0.456 becomes
            // "45.6%".
            forecast.ConditionValueText = measure?.Value != null ? $"{measure.Value * 100:0.#}%" : "";

            var hour = _forecastHelper.GetLocationNow(dto.DateTimeOffset);

            // Keeps the location's current hour, minute and second but places them on the selected
            // day. This lets a later date be checked against its own activity windows at the same
            // time of day.
            hour = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, hour.Hour, hour.Minute, hour.Second);
            forecast.DateTime = hour;

            if (measure?.Value != null)
            {
                var isMinorAndNow = _forecastHelper.IsHourOfFishActivityExact(hour, minorFirstPeriodStart, minorFirstPeriodEnd, minorSecondPeriodStart, minorSecondPeriodEnd);
                var isMajorAndNow = _forecastHelper.IsHourOfFishActivityExact(hour, majorFirstPeriodStart, majorFirstPeriodEnd, majorSecondPeriodStart, majorSecondPeriodEnd);
                forecast.ConditionIndicator = _forecastHelper.GetFishForecastConditionIndicator(measure.Value.Value);
                forecast.ConditionText = _forecastHelper.GetFishForecastConditionText(isMinorAndNow, isMajorAndNow);
                // This final assignment replaces the indicator set two lines above: green when the
                // time falls in any minor or major window, red otherwise.
                forecast.ConditionIndicator = (isMinorAndNow || isMajorAndNow) ? "dropgreen" : "dropred";
            }

            // These are set even when no measure was found, in which case they receive a null
            // date.
            forecast.IsNow = _forecastHelper.IsNowMeasure(measure?.Date, dto.DateTimeOffset);
            forecast.MeasureTimeText = _forecastHelper.GetMeasureTimeString(measure?.Date, dto.DateTimeOffset);

        }
        return forecast;
    }
}
