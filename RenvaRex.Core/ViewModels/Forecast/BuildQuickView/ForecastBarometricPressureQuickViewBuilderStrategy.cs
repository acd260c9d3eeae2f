/*
 * Builds the barometric pressure quick-view card from a forecast summary. It picks the air
 * pressure measure closest to the location's current time and converts it from millibar into the
 * user's preferred unit. It compares that measure with the one after it to set a rising or falling
 * indicator. When the pressure status is Error, the card carries only its status and data source.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView;

public class ForecastBarometricPressureQuickViewBuilderStrategy : IForecastQuickViewBuilderStrategy
{
    private IUnitConversionFactory _unitConversionFactory;
    private IForecastHelper _forecastHelper;
    private IPreferences _preferences;

    public ForecastBarometricPressureQuickViewBuilderStrategy(
        IForecastHelper forecastHelper,
        IUnitConversionFactory unitConversionFactory,
        IPreferences preferences
    )
    {
        _forecastHelper = forecastHelper;
        _unitConversionFactory = unitConversionFactory;
        _preferences = preferences;
    }

    /// <summary>
    /// The status lookup is read before any check, so the summary must hold a status entry under
    /// the AirPresure key.
    /// </summary>
    public IForecastCardItemViewModel Build(ForecastSummary dto, DateTime selectedDate)
    {
        var viewModel = new ForecastCardItemViewModel() {
            DataStatus = dto.DataStatus[ForecastDataSource.AirPresure.ToString()],
            DataSource = dto.DataSources?.GetIfExists(ForecastDataSource.AirPresure.ToString())
        };

        // Every field after this point stays at its default for an Error status.
        if (viewModel.DataStatus != ForecastDataStatus.Error)
        {
            double? selectedValue = null;
            double? conditionValue = null;
            var conditionIndicator = "";
            Measure? closestMeasure = null;

            // If there is no pressure series, the values stay null and the indicator stays empty,
            // but the title, type and time fields are still filled.
            if (dto.Data.ContainsKey(ForecastDataSource.AirPresure.ToString()))
            {
                var measures = dto.Data[ForecastDataSource.AirPresure.ToString()];
                var airPressureConverter = _unitConversionFactory.CreateAirPressureConverter();
                var airPressureUnit = _preferences.UserPreferences.AirPressureUnit.Id;

                // The measures are stored in millibar, so each value shown or compared is
                // converted into the preferred unit first.
                closestMeasure = _forecastHelper.GetClosestToNowMeasure(measures, dto.DateTimeOffset);
                selectedValue = closestMeasure?.Value;
                conditionValue = selectedValue is not null
                    ? airPressureConverter.ConvertFromMilibar(airPressureUnit, selectedValue!.Value)
                    : null;

                if (closestMeasure is not null)
                {
                    // The trend looks only at the next entry in the list, so the last measure
                    // never gets an indicator.
                    var measureIndex = measures.IndexOf(closestMeasure);
                    if (measureIndex < (measures.Count - 1))
                    {
                        var nextMeasure = measures[measureIndex + 1];
                        var nextMeasureValue = nextMeasure.Value is not null
                            ? airPressureConverter.ConvertFromMilibar(airPressureUnit, nextMeasure.Value!.Value)
                            : (double?)null;

                        // Both values are in the same unit. For example, 1015 followed by 1012
                        // gives "dropred", and 1012 followed by 1015 gives "dropgreen". Equal
                        // values, or a next measure with no value, leave the indicator empty.
                        if (nextMeasureValue is not null && conditionValue > nextMeasureValue)
                        {
                            conditionIndicator = "dropred";
                        }
                        else if (nextMeasureValue is not null && conditionValue < nextMeasureValue)
                        {
                            conditionIndicator = "dropgreen";
                        }
                    }
                }
            }


            viewModel.Title = Strings.Forecast_BarometricPressure;
            viewModel.Type = ForecastType.BarometricPressure;
            viewModel.ConditionValue = conditionValue;
            // GetString receives the unconverted millibar value together with the unit id, while
            // ConditionValue holds the converted number.
            viewModel.ConditionValueText = selectedValue is not null
                ? _unitConversionFactory.CreateAirPressureConverter().GetString(_preferences.UserPreferences.AirPressureUnit.Id, (double)selectedValue)
                : "";
            viewModel.ConditionIndicator = conditionIndicator;
            // A null date is passed on when no measure was found.
            viewModel.IsNow = _forecastHelper.IsNowMeasure(closestMeasure?.Date, dto.DateTimeOffset);
            viewModel.MeasureTimeText = _forecastHelper.GetMeasureTimeString(closestMeasure?.Date, dto.DateTimeOffset);
            viewModel.Coordinates = dto.Coordinates;
        }

        return viewModel;
    }
}
