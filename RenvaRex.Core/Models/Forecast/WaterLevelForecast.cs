/*
 * Holds a water-level forecast condition, adding a normal level with its own unit, two flood stage
 * registers and a level text to the shared ForecastCondition fields. Every setter goes through the
 * inherited SetProperty. CopyFrom and Clear both touch the same five added fields, so a new field
 * has to be added to each.
 */
using System;

namespace RenvaRex.Core.Models.Forecast;

public class WaterLevelForecast : ForecastCondition, IForecastConditionCopiable
{
  /// <summary>
  /// Null means no normal level is known, and Clear sets it back to null.
  /// </summary>
  private double? _normalLevel;
  private string _normalLevelUnitOfMeasure;
  private FloodStageRegister _floodStageLow;
  private FloodStageRegister _floodStageAction;
  private string _waterLevelText;
  public double? NormalLevel
  {
    get => _normalLevel;
    set => SetProperty(ref _normalLevel, value);
  }

  public string NormalLevelUnitOfMeasure
  {
    get => _normalLevelUnitOfMeasure;
    set => SetProperty(ref _normalLevelUnitOfMeasure, value);
  }

  public FloodStageRegister FloodStageLow
  {
    get => _floodStageLow;
    set => SetProperty(ref _floodStageLow, value);
  }

  public FloodStageRegister FloodStageAction
  {
    get => _floodStageAction;
    set => SetProperty(ref _floodStageAction, value);
  }

  public string WaterLevelText
  {
    get => _waterLevelText;
    set => SetProperty(ref _waterLevelText, value);
  }

  /// <summary>
  /// Accepts only a WaterLevelForecast; a WaterLevelForecastDetail also passes the is check. Null
  /// throws ArgumentNullException and any other type throws ArgumentException. Shared fields are
  /// copied first, then the five level-specific ones, and a detail source's HourlyForecast is not
  /// copied.
  /// </summary>
  public void CopyFrom(IForecastCondition forecastCopyFrom)
  {
    if (forecastCopyFrom == null)
    {
      throw new ArgumentNullException(nameof(forecastCopyFrom));
    }

    if (!(forecastCopyFrom is WaterLevelForecast))
    {
      throw new ArgumentException("forecastCopyFrom is not of type ForecastWaterLevel");
    }

    Coordinates = forecastCopyFrom.Coordinates;
    ConditionText = forecastCopyFrom.ConditionText;
    ConditionValue = forecastCopyFrom.ConditionValue;
    ConditionValueText = forecastCopyFrom.ConditionValueText;
    DateTime = forecastCopyFrom.DateTime;

    WaterLevelText = (forecastCopyFrom as WaterLevelForecast)!.WaterLevelText;
    NormalLevel = (forecastCopyFrom as WaterLevelForecast)!.NormalLevel;
    NormalLevelUnitOfMeasure = (forecastCopyFrom as WaterLevelForecast)!.NormalLevelUnitOfMeasure;
    FloodStageLow = (forecastCopyFrom as WaterLevelForecast)!.FloodStageLow;
    FloodStageAction = (forecastCopyFrom as WaterLevelForecast)!.FloodStageAction;
  }

  /// <summary>
  /// Runs the base reset first, then sets the texts and normal level to null and both registers to
  /// FloodStageRegister.Default.
  /// </summary>
  public override void Clear()
  {
    base.Clear();

    WaterLevelText = null;
    NormalLevel = null;
    NormalLevelUnitOfMeasure = null;
    FloodStageAction = FloodStageRegister.Default;
    FloodStageLow = FloodStageRegister.Default;
  }
}
