/*
 * Holds the display values that a quick-view builder fills for one forecast reading.
 * ForecastQuickViewModel opens the detail screen for this card's Type when it is tapped, unless
 * its DataStatus is Error, in which case the tap reloads.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Items;

/// <summary>
/// A forecast quick view card showing the reading closest to now.
/// </summary>
public class ForecastCardItemViewModel : IForecastCardItemViewModelTypeStatus
{
    public string Title { get; set; }
    public ForecastType Type { get; set; }
    public ForecastDataStatus DataStatus { get; set; }
    public ForecastSource DataSource { get; set; }
    public Coordinate Coordinates { get; set; }
    public double? ConditionValue { get; set; }
    public string ConditionValueText { get; set; }
    public string ConditionIndicator { get; set; }
    public string ConditionText { get; set; }
    public DateTime DateTime { get; set; }
    public bool IsNow { get; set; }
    public string MeasureTimeText { get; set; }
}
