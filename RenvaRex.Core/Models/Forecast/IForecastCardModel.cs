namespace RenvaRex.Core.Models.Forecast
{
    /// <summary>
    /// A card of the forecast screen: a condition card or an ad card.
    /// </summary>
    public interface IForecastCardModel
    {
    }
}
