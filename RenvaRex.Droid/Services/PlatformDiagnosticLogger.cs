/*
 * Keeps a lock-guarded table of context values, with the user id stored as one more entry under
 * "userId", and appends the table to each error and exception line. Plain Log lines go out at info
 * level without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Utilities.Infraestructure;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// Writes diagnostics to the Android system log under the "RenvaRexDiagnostics" tag. Errors and
    /// exceptions carry the user id and the custom values set so far as {key=value, ...}.
    /// </summary>
    public class PlatformDiagnosticLogger : IPlatformDiagnosticLogger
    {
        private const string Tag = "RenvaRexDiagnostics";
        private const string UserIdKey = "userId";

        /// <summary>
        /// A later write to a key replaces the earlier value, and entries are not removed.
        /// </summary>
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public void SetUserId(string userId)
        {
            SetCustomValue(UserIdKey, userId);
        }

        public void SetCustomValue(string key, string value)
        {
            lock (_values)
            {
                _values[key] = value;
            }
        }

        public void Log(string message)
        {
            Android.Util.Log.Info(Tag, message ?? string.Empty);
        }

        public void Error(string title, string message)
        {
            Android.Util.Log.Error(Tag, $"{title}: {message}{Context()}");
        }

        public void Exception(Exception exception)
        {
            Android.Util.Log.Error(Tag, exception + Context());
        }

        private string Context()
        {
            lock (_values)
            {
                // An empty table adds nothing. With userId 42 and screen=map set, the suffix is "
                // {userId=42, screen=map}", in the dictionary's enumeration order.
                return _values.Count > 0 ? " {" + string.Join(", ", _values.Select(v => $"{v.Key}={v.Value}")) + "}" : string.Empty;
            }
        }
    }
}
