using System.Text;

namespace RenvaRex.Core.Services.Marketing;

/// <summary>
/// Base of the platform analytics services: TrackEvent hands the event to TrackEventImpl with the
/// event and parameter names made valid for the backend (see SanitizeParameterName); values go as
/// given.
/// </summary>
public abstract class AnalyticsServiceCore : IAnalyticsService
{
    /// <summary>
    /// Longest event, parameter or user property name the backend takes.
    /// </summary>
    private const int MaxNameLength = 40;

    protected AnalyticsServiceCore(IPreferences preferences)
    {
    }

    public abstract void Init();

    public abstract void SetUserId(string userId);

    /// <summary>
    /// Forgets the user, for example on logout; nothing to do unless the backend keeps one.
    /// </summary>
    public virtual void Reset()
    {
    }

    public abstract void SetUserInfo(params (string key, string value)[] userParameters);

    public abstract Task<string> GetAnalyticsUserId();

    /// <summary>
    /// Screen views are not reported unless the platform service sends them.
    /// </summary>
    public virtual void TrackScreenView(string screenName)
    {
    }

    public virtual void TrackScreenView(string screenName, string screenClass, IDictionary<string, string> values)
    {
    }

    public void TrackEvent(string eventName)
    {
        TrackEventImpl(SanitizeParameterName(eventName));
    }

    public void TrackEvent(string eventName, IDictionary<string, object> values)
    {
        var sanitized = new Dictionary<string, object>();
        foreach (var value in values ?? new Dictionary<string, object>())
        {
            sanitized[SanitizeParameterName(value.Key)] = value.Value;
        }

        TrackEventImpl(SanitizeParameterName(eventName), sanitized);
    }

    public void TrackEvent(string eventName, string parameterName, object parameterValue)
    {
        TrackEventImpl(SanitizeParameterName(eventName), SanitizeParameterName(parameterName), parameterValue);
    }

    protected abstract void TrackEventImpl(string eventName);

    protected abstract void TrackEventImpl(string eventName, IDictionary<string, object> values);

    protected abstract void TrackEventImpl(string eventName, string parameterName, object parameterValue);

    /// <summary>
    /// Letters, digits and underscores only, at most 40 characters: "Post Created!" becomes
    /// "Post_Created_".
    /// </summary>
    protected static string SanitizeParameterName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return name;
        }

        var result = new StringBuilder(name.Length);
        foreach (var c in name)
        {
            result.Append(char.IsAsciiLetterOrDigit(c) || c == '_' ? c : '_');
        }

        return result.Length > MaxNameLength ? result.ToString(0, MaxNameLength) : result.ToString();
    }
}
