/*
 * Returns the quick view build strategy for a given ForecastType.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.ViewModels.Forecast.BuildQuickView;

public interface IForecastQuickViewBuilderStrategyFactory
{
    IForecastQuickViewBuilderStrategy Create(ForecastType type);
}
