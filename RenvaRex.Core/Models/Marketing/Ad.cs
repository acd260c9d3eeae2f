namespace RenvaRex.Core.Models.Marketing;

/// <summary>
/// An ad delivered by the platform ads SDK. PlatformAd holds the SDK's own object; the SDK's
/// impression callback is passed on through ImpressionRecorded.
/// </summary>
public class Ad
{
    protected Ad(object platformAd)
    {
        PlatformAd = platformAd;
    }

    public object PlatformAd { get; }
    public AdType AdType { get; set; }
    public string AdUnit { get; set; }
    public string ResponseId { get; set; }
    public bool IsVideo { get; set; }
    public AdSizes Sizes { get; set; }

    public event EventHandler ImpressionRecorded;

    public void TriggerImpressionRecorded() => ImpressionRecorded?.Invoke(this, EventArgs.Empty);
}
