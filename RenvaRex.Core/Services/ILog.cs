using System;
using System.Collections.Generic;
using RenvaRex.Core.Utilities.Tabs;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Application logging and diagnostics.
    /// </summary>
    public interface ILog
    {
        void Trace(string message);

        void Debug(string message);

        void Error(string message, Dictionary<string, string> properties = null);

        void Exception(Exception exception, Dictionary<string, string> properties = null);

        /// <summary>
        /// Writes to the platform log under the tag.
        /// </summary>
        void NativeInfo(string tag, string message);

        void TrackAction(string source, string action, Dictionary<string, string> properties = null);

        /// <summary>
        /// Records that the tab at position was selected among the pages.
        /// </summary>
        void TrackNavigation(IList<Page> pages, int position, bool isUserAction = true);

        /// <summary>
        /// Records that the tab at position was selected among the pages of a read-only page list.
        /// </summary>
        void TrackNavigation(IReadOnlyList<Page> pages, int position, bool isUserAction = true)
            => TrackNavigation((IList<Page>)pages?.ToList(), position, isUserAction);
    }
}
