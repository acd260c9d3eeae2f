/*
 * Fills a TideForecast from a ForecastSummary in up to three stages. The "Tide" series gives the
 * current height, converted from meters into the user's length unit, along with its time and a
 * rise-or-fall indicator taken from the next entry; if nothing is picked there, the method stops.
 * Otherwise "TideTimes" becomes a list of tide entries from which IForecastHelper derives the next
 * and previous tide text, and "FishForecast" fills up to two minor and two major activity windows.
 * DataSource is read from the "TideTimes" entry, not from "Tide".
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace RenvaRex.Core.ViewModels.Forecast.Build
{
    public class ForecastTideDetailBuilderStrategy : IForecastTideDetailBuilderStrategy
    {
        private IForecastHelper _forecastHelper;
        private IPreferences _preferences;
        private IUnitConversionFactory _unitConversionFactory;

        public ForecastTideDetailBuilderStrategy(IForecastHelper forecastHelper, IPreferences preferences, IUnitConversionFactory unitConversionFactory)
        {
            _forecastHelper = forecastHelper;
            _preferences = preferences;
            _unitConversionFactory = unitConversionFactory;
        }

        public void Build(TideForecast forecast, ForecastSummary dto, Func<IList<Measure>, Measure> dataLoader)
        {
            var name = "";
            Measure measure = null;

            // One converter and one unit serve every stage, so chart heights and the current value
            // are shown in the same unit.
            var converter = _unitConversionFactory.CreateLengthConverter();
            var lengthUnit = _preferences.UserPreferences.LengthUnit.Id;

            forecast.DataSource = dto.DataSources?.GetIfExists("TideTimes");
            forecast.Coordinates = dto.Coordinates;

            /************************
             * Tide
             ***********************/
            if (dto.Data.ContainsKey("Tide"))
            {
                name = "Tide";
                var measures = dto.Data[name];
                measure = dataLoader(measures);

                if (measure != null)
                {
                    forecast.ConditionValue = measure.Value != null ? converter.ConvertFromMeters(lengthUnit, measure.Value.Value) : (double?)null;
                    forecast.ConditionValueText = measure.Value != null ? converter.GetString(lengthUnit, measure.Value.Value, 1) : Strings.Forecast_NoDataShort;
                    forecast.DateTime = new DateTimeOffset(measure.Date.Value, TimeSpan.FromHours(dto.DateTimeOffset));

                    // The trend compares against the entry right after the chosen one: a lower
                    // next height sets "dropred" and a higher one sets "dropgreen"; the last
                    // entry, equal heights or null values set nothing.
                    var indexOfSource = measures.IndexOf(measure);
                    if (indexOfSource < measures.Count - 1)
                    {
                        var nextMeasure = measures[indexOfSource + 1];
                        var nextConditionValue = nextMeasure.Value != null ? converter.ConvertFromMeters(lengthUnit, nextMeasure.Value.Value) : (double?)null;

                        if (nextConditionValue != null && forecast.ConditionValue > nextConditionValue)
                            forecast.ConditionIndicator = "dropred";
                        else if (nextConditionValue != null && forecast.ConditionValue < nextConditionValue)
                            forecast.ConditionIndicator = "dropgreen";
                    }
                }
            }

            // measure is still null when the "Tide" key is absent or dataLoader found nothing, and
            // both cases skip tide times and fishing windows; without this return the tide
            // direction text would be computed against a DateTime this method never set.
            if (measure == null)
                return;

            // Load the chart for the day.
            // NOTE: We should load data into the model instead of directly into the ViewModel...

            if (dto.Data.ContainsKey("TideTimes"))
            {
                name = "TideTimes";
                var measures = dto.Data[name];

                // Every entry of "TideTimes" becomes one TideOcillation in series order, not just
                // the one dataLoader would pick; Description carries the tide type, and a null
                // Value gives the no-data text while Height stays null.
                var tideOcillations = new ObservableCollection<TideOcillation>();
                TideOcillation tide = null;

                var timeFormat = _preferences.UserPreferences.TimeFormat.Id;

                foreach (var ct in measures)
                {
                    tide = new TideOcillation()
                    {
                        DateTime = new DateTimeOffset(ct.Date.Value, TimeSpan.FromHours(dto.DateTimeOffset)),
                        Height = ct.Value,
                        HeightText = ct.Value != null ? converter.GetString(lengthUnit, ct.Value.Value, 1) : Strings.Forecast_NoDataShort,
                        TideType = ct.Description
                    };
                    // This has to run after HeightText is set, because the helper combines that
                    // text with the entry's time in the user's time format.
                    tide.HeightAndTimeText = _forecastHelper.GetHighOrLowTideText(tide.HeightText, tide.DateTime, timeFormat);

                    tideOcillations.Add(tide);
                }

                // Assigned before the two helper calls below, which read forecast.TideOcillations.
                forecast.TideOcillations = tideOcillations;

                // Set up tide movement text
                forecast.NextTideDirection = _forecastHelper.GetNextTideText(forecast.TideOcillations, forecast.DateTime);
                forecast.PrevTideDirection = _forecastHelper.GetPrevTideText(forecast.TideOcillations, forecast.DateTime);
            }

            /************************
             * Tide Fishing Index
             ***********************/
            if (dto.Data.ContainsKey("FishForecast"))
            {
                name = "FishForecast";
                var measures = dto.Data[name];

                // Activity entries are told apart by Description: each entry's Date is a window
                // start and its Value a length in hours. Where is lazy, so these filters run again
                // on each Count, FirstOrDefault and LastOrDefault below.
                var minorActivityTimes = measures?.Where(m => m.Description == "MinorActivity");
                var majorActivityTimes = measures?.Where(m => m.Description == "MajorActivity");

                // Here the picked measure only gates the block; the windows come from the filtered
                // lists, not from this measure.
                measure = dataLoader(measures);

                if (measure != null)
                {
                    var timeFormat = _preferences.UserPreferences.TimeFormat.Id;

                    if (minorActivityTimes != null)
                    {
                        var minorActivityFirstOrDefault = minorActivityTimes.FirstOrDefault();
                        // A second window exists only with at least two entries, since with one
                        // entry LastOrDefault would repeat the first; with three or more, only the
                        // first and last are used.
                        var minorActivityLastOrDefault = minorActivityTimes.Count() > 1 ? minorActivityTimes.LastOrDefault() : null;

                        if (minorActivityFirstOrDefault != null)
                        {
                            forecast.MinorActivityFirstStart = minorActivityFirstOrDefault.Date;
                            // The end is the start plus Value hours, so a 06:00 start with Value
                            // 1.5 ends at 07:30; Value must be non-null.
                            forecast.MinorActivityFirstEnd = minorActivityFirstOrDefault.Date.Value.AddHours(minorActivityFirstOrDefault.Value.Value);
                        }

                        if (minorActivityLastOrDefault != null)
                        {
                            forecast.MinorActivitySecondStart = minorActivityLastOrDefault.Date;
                            forecast.MinorActivitySecondEnd = minorActivityLastOrDefault.Date.Value.AddHours(minorActivityLastOrDefault.Value.Value);
                        }
                    }

                    if (majorActivityTimes != null)
                    {
                        var majorActivityFirstOrDefault = majorActivityTimes.FirstOrDefault();
                        // Same first-and-last rule as the minor windows.
                        var majorActivityLastOrDefault = majorActivityTimes.Count() > 1 ? majorActivityTimes.LastOrDefault() : null;

                        if (majorActivityFirstOrDefault != null)
                        {
                            forecast.MajorActivityFirstStart = majorActivityFirstOrDefault.Date;
                            forecast.MajorActivityFirstEnd = majorActivityFirstOrDefault.Date.Value.AddHours(majorActivityFirstOrDefault.Value.Value);
                        }

                        if (majorActivityLastOrDefault != null)
                        {
                            forecast.MajorActivitySecondStart = majorActivityLastOrDefault.Date;
                            forecast.MajorActivitySecondEnd = majorActivityLastOrDefault.Date.Value.AddHours(majorActivityLastOrDefault.Value.Value);
                        }
                    }
                }
            }
        }
    }
}
