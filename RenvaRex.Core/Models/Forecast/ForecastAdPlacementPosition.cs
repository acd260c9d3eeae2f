namespace RenvaRex.Core.Models.Forecast
{
    /// <summary>
    /// The position within the forecast where the ad should be placed.
    /// </summary>
    public enum ForecastAdPlacementPosition
    {
        /// <summary>
        /// None means no ad is placed.
        /// </summary>
        None,
        Top,
        Middle,
        Bottom
    }
}
