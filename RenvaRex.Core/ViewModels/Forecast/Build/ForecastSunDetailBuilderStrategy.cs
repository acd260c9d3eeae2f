/*
 * Fills a SunForecast from the "Astronomy" measurement group of a ForecastSummary. When both
 * sunrise and sunset exist, the helper turns them into remaining daylight and a condition text.
 * The helper also derives the next phase from the full set of twilight, sunrise, noon and sunset
 * times. Every time is stored raw and as text in the user's time format, and daylight length is
 * stored as a TimeSpan. If the group is absent, only DataSource is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Build {
  public class ForecastSunDetailBuilderStrategy : IForecastSunDetailBuilderStrategy
  {
    private IForecastHelper _forecastHelper;
    private IPreferences _preferences;

    public ForecastSunDetailBuilderStrategy (
      IForecastHelper forecastHelper,
      IPreferences preferences
    )
    {
      _forecastHelper = forecastHelper;
      _preferences = preferences;
    }
    
    public void Build (SunForecast forecast, ForecastSummary dto, System.Func<IList<Measure>, Measure> dataLoader)
    {
      string dataKey = "";
      // Set before the data check, so it is filled even when no Astronomy data exists.
      forecast.DataSource = dto.DataSources?.GetIfExists ("Astronomy");
      if (dto.Data.ContainsKey ("Astronomy")) {
        var userTimeFormat = _preferences.UserPreferences.TimeFormat.Id;
        dataKey = "Astronomy";
        var data = dto.Data [dataKey];

        // FirstOrDefault picks the first matching Description. A missing measure or a null group
        // yields null.
        var sunrise = data?.FirstOrDefault (m => m.Description == "SunRise")?.Date;
        var sunset = data?.FirstOrDefault (m => m.Description == "SunSet")?.Date;
        // Both times are required. Otherwise the condition value, its text and the condition text
        // are not assigned and keep whatever the forecast already held.
        if (sunrise.HasValue && sunset.HasValue) {
          var dayRemaining = _forecastHelper.GetRemainingDaylightTime (sunrise.Value, sunset.Value, dto.DateTimeOffset);
          // Stores remaining daylight as fractional hours, so 2h30m becomes 2.5.
          forecast.ConditionValue = (float)dayRemaining.TotalHours;
          forecast.ConditionValueText = dayRemaining.ToTimeQuantityString ();
          forecast.ConditionText = _forecastHelper.GetSunForecastConditionText (dto.DateTime, sunrise.Value, dto.DateTimeOffset);
        }
        forecast.Coordinates = dto.Coordinates;
        // The indicator is fixed and does not depend on the data.
        forecast.ConditionIndicator = "sunHorizon";
        var daylight = data?.FirstOrDefault (m => m.Description == "Daylight")?.Value;
        var civilDusk = data?.FirstOrDefault (m => m.Description == "CivilDuskTwilight")?.Date;
        var nauticalDusk = data?.FirstOrDefault (m => m.Description == "NauticalDuskTwilight")?.Date;
        var astronomicalDusk = data?.FirstOrDefault (m => m.Description == "AstronomicalDuskTwilight")?.Date;
        var civilDawn = data?.FirstOrDefault (m => m.Description == "CivilDawnTwilight")?.Date;
        var nauticalDawn = data?.FirstOrDefault (m => m.Description == "NauticalDawnTwilight")?.Date;
        var astronomicalDawn = data?.FirstOrDefault (m => m.Description == "AstronomicalDawnTwilight")?.Date;
        var highNoon = data?.FirstOrDefault (m => m.Description == "HighNoon")?.Date;

        forecast.Sunrise = sunrise;
        // Sunrise and sunset fall back to "", while the twilight and noon times below fall back to
        // "--:--".
        forecast.SunriseText = sunrise.HasValue ? sunrise.Value.ToTimeString (userTimeFormat) : "";
        forecast.Sunset = sunset;
        forecast.SunsetText = sunset.HasValue ? sunset.Value.ToTimeString (userTimeFormat) : "";
        // The Daylight measure is read as hours, so 12.25 becomes a 12:15:00 TimeSpan.
        forecast.Daylight = daylight.HasValue ? TimeSpan.FromHours (daylight.Value) : null;
        forecast.DaylightText = daylight.HasValue ? TimeSpan.FromHours (daylight.Value).ToTimeQuantityString () : "";
        forecast.DuskCivilTwilight = civilDusk;
        forecast.DuskCivilTwilightText = civilDusk.HasValue ? civilDusk.Value.ToTimeString (userTimeFormat) : "--:--";
        forecast.DuskNauticalTwilight = nauticalDusk;
        forecast.DuskNauticalTwilightText = nauticalDusk.HasValue ? nauticalDusk.Value.ToTimeString (userTimeFormat) : "--:--";
        forecast.DuskAstronomicalTwilight = astronomicalDusk;
        forecast.DuskAstronomicalTwilightText = astronomicalDusk.HasValue ? astronomicalDusk.Value.ToTimeString (userTimeFormat) : "--:--";
        forecast.DawnCivilTwilight = civilDawn;
        forecast.DawnCivilTwilightText = civilDawn.HasValue ? civilDawn.Value.ToTimeString (userTimeFormat) : "--:--";
        forecast.DawnNauticalTwilight = nauticalDawn;
        forecast.DawnNauticalTwilightText = nauticalDawn.HasValue ? nauticalDawn.Value.ToTimeString (userTimeFormat) : "--:--";
        forecast.DawnAstronomicalTwilight = astronomicalDawn;
        forecast.DawnAstronomicalTwilightText = astronomicalDawn.HasValue ? astronomicalDawn.Value.ToTimeString (userTimeFormat) : "--:--";
        forecast.HighNoon = highNoon;
        forecast.HighNoonText = highNoon.HasValue ? highNoon.Value.ToTimeString (userTimeFormat) : "--:--";
        // The times are passed in daily order from astronomical dawn to astronomical dusk. Missing
        // ones are passed as null, and the helper must handle them.
        forecast.NextDayPhase = _forecastHelper.GetNextSunPhaseText (dto.DateTimeOffset, astronomicalDawn, nauticalDawn, civilDawn, sunrise, highNoon, sunset, civilDusk, nauticalDusk, astronomicalDusk);
      }
    }
  }
}
