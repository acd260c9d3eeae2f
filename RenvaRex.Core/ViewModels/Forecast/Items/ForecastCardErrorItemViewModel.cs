using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Items;

/// <summary>
/// A forecast card shown instead of a reading when the data failed or does not apply; ActionTitle
/// names what its button does.
/// </summary>
public class ForecastCardErrorItemViewModel : IForecastCardItemViewModelTypeStatus
{
    public string Title { get; set; }
    public string Subtitle { get; set; }
    public string ActionTitle { get; set; }
    public ForecastType Type { get; set; }
    public ForecastDataStatus DataStatus { get; set; }
}
