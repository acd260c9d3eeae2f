namespace RenvaRex.Core.Services.Marketing;

/// <summary>
/// Braze customer engagement: the tracked user and custom events.
/// </summary>
public interface IBrazeService
{
    void SetUserId(string userId);

    void TrackEvent(string eventName, Dictionary<string, object> properties);
}
