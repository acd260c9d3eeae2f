/*
 * Fills a MoonForecast from a ForecastSummary by reading two measurement groups from dto.Data,
 * "AstronomyPhases" for illumination, age, distance, phase and new and full moon dates, and
 * "Astronomy" for rise, set, overhead and underfoot times. Each group is handled on its own, so
 * either one can be missing without affecting the other. For each value the raw number or date is
 * stored, along with display text built from user preferences and the helper. A value that is
 * absent leaves a placeholder text instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Forecast.Build {
  public class ForecastMoonDetailBuilderStrategy : IForecastMoonDetailBuilderStrategy
  {
    private IForecastHelper _forecastHelper;
    private IPreferences _preferences;
    private IUnitConversionFactory _unitConversionFactory;

    /// <summary>
    /// Stores the injected services as given, with no null checks.
    /// </summary>
    public ForecastMoonDetailBuilderStrategy (
      IForecastHelper forecastHelper,
      IPreferences preferences,
      IUnitConversionFactory unitConversionFactory
    )
    {
      _forecastHelper = forecastHelper;
      _preferences = preferences;
      _unitConversionFactory = unitConversionFactory;
    }
    
    public void Build (MoonForecast forecast, ForecastSummary dto, System.Func<IList<Measure>, Measure> dataLoader)
    {
      string dataKey = "";      
      // DataSource is set before the data check, so it is filled even when the group is absent.
      // When DataSources itself is null, it becomes null.
      forecast.DataSource = dto.DataSources?.GetIfExists ("AstronomyPhases");
      // dto.Data is read without a null check, so it must be present.
      if (dto.Data.ContainsKey ("AstronomyPhases")) {
        var userTimeFormat = _preferences.UserPreferences.TimeFormat.Id;
        var distanceConverter = _unitConversionFactory.CreateDistanceConverter ();
        var distanceUnit = _preferences.UserPreferences.DistanceUnit.Id;

        dataKey = "AstronomyPhases";
        var data = dto.Data [dataKey];

        // FirstOrDefault takes the first measure with a matching Description, so duplicates after
        // it are ignored. A missing measure or a null group gives null.
        var conditionValue = data?.FirstOrDefault (m => m.Description == "Illumination")?.Value;
        var moonAge = data?.FirstOrDefault (m => m.Description == "Age")?.Value;
        var moonDistance = data?.FirstOrDefault (m => m.Description == "Distance")?.Value;
        var moonPhase = data?.FirstOrDefault (m => m.Description == "Phase")?.Value;
        var nextNewMoon = data?.FirstOrDefault (m => m.Description == "NewMoon")?.Date;
        var nextFullMoon = data?.FirstOrDefault (m => m.Description == "FullMoon")?.Date;
        var lastFullMoonDays = data?.FirstOrDefault (m => m.Description == "PreviousFullMoon")?.Value;

        forecast.ConditionValue = conditionValue;
        // Illumination is scaled by 100 and shown with at most one decimal, so 0.456 becomes
        // "45.6%".
        forecast.ConditionValueText = conditionValue.HasValue ? $"{conditionValue * 100:0.#}%" : "";
        forecast.ConditionText = moonPhase.HasValue ? _forecastHelper.GetMoonPhaseFromNumber (moonPhase.Value) : "";
        // Lowercases the phase text and turns spaces into underscores, so "A B" becomes "a_b". An
        // absent phase gives "" here.
        forecast.ConditionIndicator = forecast.ConditionText != null ? forecast.ConditionText.ToLower ().Replace (" ", "_") : "";
        forecast.Coordinates = dto.Coordinates;
        forecast.MoonAge = moonAge;
        forecast.MoonAgeText = moonAge.HasValue ? $"{moonAge:0.#} {Strings.Days}" : "";
        forecast.MoonDistance = moonDistance;
        // The int cast applies before the multiplication, so the fraction is dropped first:
        // 384400.7 becomes 384400, then 384400000 is passed to the converter. Unlike the other
        // texts, this one is null rather than "" when the value is absent.
        forecast.MoonDistanceText = moonDistance.HasValue ? distanceConverter.GetString (distanceUnit, (int)moonDistance.Value * 1000, 1) : null;
        forecast.NextNewMoon = nextNewMoon;
        // The day count comes from the helper, measured from the summary's DateTime to the event
        // date.
        forecast.NextNewMoonText = nextNewMoon.HasValue ? $"{_forecastHelper.GetDaysDistance (dto.DateTime, nextNewMoon.Value)} {Strings.Days}" : "";
        forecast.NextFullMoon = nextFullMoon;
        forecast.NextFullMoonText = nextFullMoon.HasValue ? $"{_forecastHelper.GetDaysDistance (dto.DateTime, nextFullMoon.Value)} {Strings.Days}" : "";
        // Counts back from the current UTC clock, shifted by DateTimeOffset hours, rather than
        // from dto.DateTime. With an offset of 2 and 3.5 days, the result is now + 2h − 3.5d.
        forecast.PrevFullMoon = lastFullMoonDays == null ? null : (DateTime?)DateTime.UtcNow.AddHours (dto.DateTimeOffset).AddDays (-lastFullMoonDays.Value);
        forecast.PrevFullMoonText = lastFullMoonDays.HasValue ? $"{lastFullMoonDays} {Strings.DaysAgo}" : "";
      }

      if (dto.Data.ContainsKey ("Astronomy")) {
        var userTimeFormat = _preferences.UserPreferences.TimeFormat.Id;
        
        dataKey = "Astronomy";
        var data = dto.Data [dataKey];
        
        var moonRise = data?.FirstOrDefault (m => m.Description == "MoonRise")?.Date;
        var moonSet = data?.FirstOrDefault (m => m.Description == "MoonSet")?.Date;
        var moonUnderfoot = data?.FirstOrDefault (m => m.Description == "MoonUnderfoot")?.Date;
        var moonOverhead = data?.FirstOrDefault (m => m.Description == "MoonOverhead")?.Date;
        
        forecast.Moonrise = moonRise;
        // Missing times show "--:--".
        forecast.MoonriseText = moonRise.HasValue ? moonRise.Value.ToTimeString (userTimeFormat) : "--:--";
        forecast.Moonset = moonSet;
        forecast.MoonsetText = moonSet.HasValue ? moonSet.Value.ToTimeString (userTimeFormat) : "--:--";
        forecast.MoonUnderFoot = moonUnderfoot;
        forecast.MoonUnderFootText = moonUnderfoot.HasValue ? moonUnderfoot.Value.ToTimeString (userTimeFormat) : "--:--";
        forecast.MoonOverhead = moonOverhead;
        forecast.MoonOverheadText = moonOverhead.HasValue ? moonOverhead.Value.ToTimeString (userTimeFormat) : "--:--";
      }
    }
  }
}
