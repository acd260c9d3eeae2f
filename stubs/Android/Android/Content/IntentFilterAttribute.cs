// Stand-in for Mono.Android (no Android workload here): Android.Content.IntentFilterAttribute, an intent filter a receiver, service or activity declares in the manifest. The stand-in host resolves an implicit intent with it, as Android resolves one with the manifest's filters (action, data scheme and host, MIME type).
using System.Reflection;

namespace Android.Content;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class IntentFilterAttribute : Attribute
{
    public IntentFilterAttribute(string[] actions)
    {
        Actions = actions;
    }

    public string[] Actions { get; }

    public string[] Categories { get; set; } = [];

    public string[] DataSchemes { get; set; } = [];

    /// <summary>Hosts; one starting with "*." also takes the hosts below it.</summary>
    public string[] DataHosts { get; set; } = [];

    public string[] DataMimeTypes { get; set; } = [];

    /// <summary>
    /// The app's component class (in the assembly of the program's Application) deriving from
    /// <paramref name="componentType"/> whose filter takes the intent, or null.
    /// </summary>
    internal static Type Resolve(Intent intent, Type componentType)
        => Android.App.Application.Context.GetType().Assembly.GetTypes()
            .FirstOrDefault(type => !type.IsAbstract && componentType.IsAssignableFrom(type)
                && type.GetCustomAttributes<IntentFilterAttribute>().Any(filter => filter.Matches(intent)));

    /// <summary>
    /// The action is one of the filter's; a filter with MIME types takes intents of those types (with a
    /// content or file uri, or none, unless it names schemes), one without takes intents with no type;
    /// a filter without schemes takes no other uri, one with schemes (and hosts) takes uris of those.
    /// </summary>
    bool Matches(Intent intent)
    {
        var scheme = intent.Data?.Scheme;
        var host = intent.Data?.Host ?? string.Empty;
        return Actions.Contains(intent.Action)
            && (DataMimeTypes.Length == 0 ? intent.Type == null : DataMimeTypes.Contains(intent.Type))
            && (DataSchemes.Length == 0
                ? intent.Data == null || DataMimeTypes.Length > 0 && scheme is "content" or "file"
                : DataSchemes.Contains(scheme, StringComparer.OrdinalIgnoreCase))
            && (DataHosts.Length == 0 || DataHosts.Any(h => host.Equals(h, StringComparison.OrdinalIgnoreCase)
                || h.StartsWith("*.") && host.EndsWith(h[1..], StringComparison.OrdinalIgnoreCase)));
    }
}
