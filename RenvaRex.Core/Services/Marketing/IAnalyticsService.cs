namespace RenvaRex.Core.Services.Marketing;

/// <summary>
/// The analytics backend of the platform: events with optional parameters and properties of the
/// signed-in user.
/// </summary>
public interface IAnalyticsService
{
    void TrackEvent(string eventName);

    void TrackEvent(string eventName, IDictionary<string, object> values);

    void TrackEvent(string eventName, string parameterName, object parameterValue);

    /// <summary>
    /// Sets properties of the signed-in user.
    /// </summary>
    void SetUserInfo(params (string key, string value)[] userParameters);
}
