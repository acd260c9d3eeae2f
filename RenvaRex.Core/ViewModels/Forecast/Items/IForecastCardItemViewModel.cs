namespace RenvaRex.Core.ViewModels.Forecast.Items;

/// <summary>
/// One card in the forecast quick view, as returned by the quick view builders.
/// </summary>
public interface IForecastCardItemViewModel
{
}
