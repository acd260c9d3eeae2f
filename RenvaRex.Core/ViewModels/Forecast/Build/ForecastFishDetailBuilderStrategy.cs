/*
 * Fills a FishForecast from the "FishForecast" series of a ForecastSummary. Build pulls the three
 * score entries and the MinorActivity and MajorActivity entries out of that list, then asks the
 * caller's dataLoader to pick the current measure. Only when a measure is picked does it write the
 * condition value, the scores, up to two minor and two major activity windows, and their texts.
 * The windows and the forecast time then go to IForecastHelper, which decides the drop indicator
 * and the condition text, so the windows must be written before that check. Window texts follow
 * the user's TimeFormat preference.
 */
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.ViewModels.Forecast.Build
{
    public class ForecastFishDetailBuilderStrategy : IForecastFishDetailBuilderStrategy
    {
        private readonly IForecastHelper _forecastHelper;
        private readonly IPreferences _preferences;

        public ForecastFishDetailBuilderStrategy(
            IForecastHelper forecastHelper,
            IPreferences preferences)
        {
            _forecastHelper = forecastHelper;
            _preferences = preferences;
        }

        /// <summary>
        /// The dataLoader chooses which entry of the series is the reading to show. If the key is
        /// absent or dataLoader returns null, only DataSource is written, and every other property
        /// of forecast keeps its prior value.
        /// </summary>
        public void Build(FishForecast forecast, ForecastSummary dto, Func<IList<Services.WebApi.Measure>, Services.WebApi.Measure> dataLoader)
        {
            var parameterKey = string.Empty;

            forecast.DataSource = dto.DataSources?.GetIfExists("FishForecast");

            if (dto.Data.ContainsKey("FishForecast"))
            {
                parameterKey = "FishForecast";

                var fishForecasts = dto.Data[parameterKey];
                // Each score is the Value of the first entry with that exact Description, or null
                // when no entry matches or the list is null.
                var moonDistanceScoreValue = fishForecasts?.FirstOrDefault(m => m.Description == "MoonDistanceScore")?.Value;
                var coincidenceValue = fishForecasts?.FirstOrDefault(m => m.Description == "CoincidenceScore")?.Value;
                var moonPhaseValue = fishForecasts?.FirstOrDefault(m => m.Description == "MoonPhaseScore")?.Value;

                // These queries are lazy and run against the list each time they are enumerated
                // below. They are null only when the series list itself is null.
                var minorActivity = fishForecasts?.Where(m => m.Description == "MinorActivity");
                var majorActivity = fishForecasts?.Where(m => m.Description == "MajorActivity");

                var measure = dataLoader(fishForecasts);

                if (measure != null)
                {
                    // Values arrive as fractions, so 0.725 becomes 72.5 with the text "72.5%". A
                    // value of 0.8 gives "80%", because the 0.# format drops a zero decimal.
                    forecast.ConditionValue = measure.Value * 100;
                    forecast.ConditionValueText = measure.Value == null ? "" : $"{ measure.Value * 100:0.#}%";
                    // dto.DateTimeOffset is a count of hours, so 2 attaches a +02:00 offset to the
                    // measure's date. DateTimeOffset rejects offsets beyond ±14 hours or not in
                    // whole minutes.
                    forecast.DateTime = new DateTimeOffset(measure.Date.Value, TimeSpan.FromHours(dto.DateTimeOffset));

                    forecast.MoonDistanceScore = moonDistanceScoreValue;
                    // A null score formats as empty, so its text is just "%".
                    forecast.MoonDistanceScoreText = $"{ moonDistanceScoreValue * 100:0.#}%";

                    forecast.SolunarCoincidenceScore = coincidenceValue;
                    forecast.SolunarCoincidenceScoreText = $"{ coincidenceValue * 100:0.#}%";

                    forecast.MoonPhaseScore = moonPhaseValue;
                    forecast.MoonPhaseScoreText = $"{ moonPhaseValue * 100:0.#}%";

                    var timeFormat = _preferences.UserPreferences.TimeFormat.Id;

                    if (minorActivity != null)
                    {
                        var firstMinorActivity = minorActivity.FirstOrDefault();
                        // The second window is the last entry, taken only when there are at least
                        // two. With three entries the middle one is skipped, and with one entry
                        // the second window is left unset.
                        var secondMinorActivity = minorActivity.Count() > 1 ? minorActivity.LastOrDefault() : null;

                        if (firstMinorActivity != null)
                        {
                            forecast.MinorActivityFirstStart = firstMinorActivity.Date;
                            // The entry's Value is the window length in hours: a Date of 06:00
                            // with Value 1.5 ends at 07:30.
                            forecast.MinorActivityFirstEnd = firstMinorActivity.Date.Value.AddHours(firstMinorActivity.Value.Value);
                            forecast.MinorActivityFirstText = _forecastHelper.GetFishForecastMinorActivity(forecast.MinorActivityFirstStart.Value, forecast.MinorActivityFirstEnd.Value, timeFormat);
                        }

                        if (secondMinorActivity != null)
                        {
                            forecast.MinorActivitySecondStart = secondMinorActivity.Date;
                            forecast.MinorActivitySecondEnd = secondMinorActivity.Date.Value.AddHours(secondMinorActivity.Value.Value);
                            forecast.MinorActivitySecondText = _forecastHelper.GetFishForecastMinorActivity(forecast.MinorActivitySecondStart.Value, forecast.MinorActivitySecondEnd.Value, timeFormat);
                        }
                    }


                    if (majorActivity != null)
                    {
                        var firstMajorActivity = majorActivity.FirstOrDefault();
                        var secondMajorActivity = majorActivity.Count() > 1 ? majorActivity.LastOrDefault() : null;

                        if (firstMajorActivity != null)
                        {
                            forecast.MajorActivityFirstStart = firstMajorActivity.Date;
                            forecast.MajorActivityFirstEnd = firstMajorActivity.Date.Value.AddHours(firstMajorActivity.Value.Value);
                            forecast.MajorActivityFirstText = _forecastHelper.GetFishForecastMajorActivity(forecast.MajorActivityFirstStart.Value, forecast.MajorActivityFirstEnd.Value, timeFormat);
                        }

                        if (secondMajorActivity != null)
                        {
                            forecast.MajorActivitySecondStart = secondMajorActivity.Date;
                            forecast.MajorActivitySecondEnd = secondMajorActivity.Date.Value.AddHours(secondMajorActivity.Value.Value);
                            forecast.MajorActivitySecondText = _forecastHelper.GetFishForecastMajorActivity(forecast.MajorActivitySecondStart.Value, forecast.MajorActivitySecondEnd.Value, timeFormat);
                        }
                    }

                    // The forecast's clock time, without its offset, is checked against both minor
                    // windows and then both major windows. Unset windows are passed as null.
                    var isMinorActivityExact = _forecastHelper.IsHourOfFishActivityExact(forecast.DateTime.DateTime, forecast.MinorActivityFirstStart, forecast.MinorActivityFirstEnd, forecast.MinorActivitySecondStart, forecast.MinorActivitySecondEnd);
                    var isMajorActivityExact = _forecastHelper.IsHourOfFishActivityExact(forecast.DateTime.DateTime, forecast.MajorActivityFirstStart, forecast.MajorActivityFirstEnd, forecast.MajorActivitySecondStart, forecast.MajorActivitySecondEnd);
                    // A match in either check gives the "dropgreen" indicator, otherwise
                    // "dropred". The helper builds the matching text from the same two flags.
                    forecast.ConditionIndicator = (isMinorActivityExact || isMajorActivityExact) ? "dropgreen" : "dropred";
                    forecast.ConditionText = _forecastHelper.GetFishForecastConditionText(isMinorActivityExact, isMajorActivityExact);

                    forecast.Coordinates = dto.Coordinates;
                }
            }
        }
    }
}
