/*
 * Holds a water-flow forecast condition, adding two flood stage registers and a unit acronym to
 * the shared ForecastCondition fields. CopyFrom takes these values from another water-flow
 * forecast, and Clear resets the registers.
 */
using System;

namespace RenvaRex.Core.Models.Forecast;

public class WaterFlowForecast : ForecastCondition, IForecastConditionCopiable
{
  private FloodStageRegister _flowFloodStageLow;
  private FloodStageRegister _flowFloodStageAction;
  private string _unitOfMeasureAcronym;

  public FloodStageRegister FloodStageLow
  {
    get => _flowFloodStageLow;
    set => SetProperty(ref _flowFloodStageLow, value);
  }

  public FloodStageRegister FloodStageAction
  {
    get => _flowFloodStageAction;
    set => SetProperty(ref _flowFloodStageAction, value);
  }

  public string UnitOfMeasureAcronym
  {
    get => _unitOfMeasureAcronym;
    set => SetProperty(ref _unitOfMeasureAcronym, value);
  }

  /// <summary>
  /// Copies the shared condition fields through the interface first, then the flow-specific ones.
  /// Null input throws ArgumentNullException and any other condition type throws ArgumentException,
  /// so the later casts cannot yield null.
  /// </summary>
  public void CopyFrom(IForecastCondition forecastCopyFrom)
  {
    if (forecastCopyFrom == null)
    {
      throw new ArgumentNullException(nameof(forecastCopyFrom));
    }

    if (!(forecastCopyFrom is WaterFlowForecast))
    {
      throw new ArgumentException("forecastCopyFrom is not of type ForecastWaterFlow");
    }

    Coordinates = forecastCopyFrom.Coordinates;
    ConditionText = forecastCopyFrom.ConditionText;
    ConditionValue = forecastCopyFrom.ConditionValue;
    ConditionValueText = forecastCopyFrom.ConditionValueText;
    DateTime = forecastCopyFrom.DateTime;
    FloodStageLow = (forecastCopyFrom as WaterFlowForecast)!.FloodStageLow;
    FloodStageAction = (forecastCopyFrom as WaterFlowForecast)!.FloodStageAction;
    UnitOfMeasureAcronym = (forecastCopyFrom as WaterFlowForecast)!.UnitOfMeasureAcronym;
  }

  /// <summary>
  /// Runs the base reset first, then puts both flood stage registers back to
  /// FloodStageRegister.Default.
  /// </summary>
  public override void Clear()
  {
    base.Clear();

    FloodStageAction = FloodStageRegister.Default;
    FloodStageLow = FloodStageRegister.Default;
  }
}
