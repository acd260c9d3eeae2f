using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Tabs;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// Writes the app's log to the Android system log under the "RenvaRex" tag (NativeInfo under
    /// the tag given): traces as verbose, debug lines as debug, errors and exceptions as errors,
    /// tracked actions and tab navigation as info. Properties are appended as {key=value, ...}.
    /// </summary>
    public class PlatformLog : ILog
    {
        private const string Tag = "RenvaRex";

        public void Trace(string message)
        {
            Android.Util.Log.Verbose(Tag, message ?? string.Empty);
        }

        public void Debug(string message)
        {
            Android.Util.Log.Debug(Tag, message ?? string.Empty);
        }

        public void Error(string message, Dictionary<string, string> properties = null)
        {
            Android.Util.Log.Error(Tag, message + Format(properties));
        }

        public void Exception(Exception exception, Dictionary<string, string> properties = null)
        {
            Android.Util.Log.Error(Tag, exception + Format(properties));
        }

        public void NativeInfo(string tag, string message)
        {
            Android.Util.Log.Info(tag, message ?? string.Empty);
        }

        public void TrackAction(string source, string action, Dictionary<string, string> properties = null)
        {
            Android.Util.Log.Info(Tag, $"{source}: {action}{Format(properties)}");
        }

        public void TrackNavigation(IList<Page> pages, int position, bool isUserAction = true)
        {
            var page = pages != null && position >= 0 && position < pages.Count ? pages[position] : null;
            Android.Util.Log.Info(Tag, $"Tab {position} ({page?.Tag}) selected{(isUserAction ? " by the user" : string.Empty)}");
        }

        private static string Format(Dictionary<string, string> properties)
            => properties?.Count > 0
                ? " {" + string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}")) + "}"
                : string.Empty;
    }
}
