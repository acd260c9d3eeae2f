namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// An external ad entity whose impressions and clicks the platform ads SDK records.
    /// </summary>
    public interface IPlatformAdsTrackableEntity : IExternalAdTrackableEntity
    {
    }
}
