/*
 * A forecast card that also carries its forecast type and data status, and both can be set.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.ViewModels.Forecast.Items;

public interface IForecastCardItemViewModelTypeStatus : IForecastCardItemViewModel
{
    ForecastType Type { get; set; }
    ForecastDataStatus DataStatus { get; set; }
}
