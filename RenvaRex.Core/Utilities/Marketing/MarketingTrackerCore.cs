/*
 * Every public tracking call ends in Send, which runs each backend call in its own try/catch, so a
 * failing analytics call is logged and the Braze call still runs. Events go to both backends,
 * while user attributes go only to analytics. Braze always gets its own dictionary, either a copy
 * or a new one, and never the caller's instance. Invite and video tracking go through the virtual
 * TrackEvent, so a derived class that overrides it changes them too.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Marketing;
using RenvaRex.Core.Utilities.Sound;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Sends each event to the analytics service and to Braze, and the user's attributes to the
    /// analytics service. A failing backend is logged and never breaks the screen that tracks.
    /// Platforms derive from this with their own services.
    /// </summary>
    public abstract class MarketingTrackerCore : IMarketingTracker
    {
        public const string VideoPlaybackEvent = "video_playback";

        protected readonly ILog _log;
        protected readonly IAnalyticsService _analyticsService;
        protected readonly IBeep _beep;
        protected readonly IPreferences _preferences;
        protected readonly IBrazeService _brazeService;

        protected MarketingTrackerCore(ILog log, IAnalyticsService analyticsService, IBeep beep, IPreferences preferences, IBrazeService brazeService)
        {
            _log = log;
            _analyticsService = analyticsService;
            _beep = beep;
            _preferences = preferences;
            _brazeService = brazeService;
        }

        public virtual void TrackEvent(string eventName)
        {
            // Braze gets an empty property dictionary rather than none.
            Send(() => _analyticsService.TrackEvent(eventName), () => _brazeService.TrackEvent(eventName, new Dictionary<string, object>()));
        }

        public virtual void TrackEvent(string eventName, IDictionary<string, object> properties)
        {
            // A null dictionary is treated as an event with no properties instead of being passed
            // on.
            if (properties == null)
            {
                TrackEvent(eventName);
                return;
            }

            // The copy is made when the Braze call runs, after the analytics call, so it matches
            // the dictionary as it is at that moment.
            Send(() => _analyticsService.TrackEvent(eventName, properties), () => _brazeService.TrackEvent(eventName, new Dictionary<string, object>(properties)));
        }

        public virtual void TrackEvent(string eventName, string propertyName, object propertyValue)
        {
            // A null propertyName reaches analytics as is, but the Braze dictionary initializer
            // throws on a null key; Send logs that, and by then the analytics call has already
            // run.
            Send(() => _analyticsService.TrackEvent(eventName, propertyName, propertyValue),
                () => _brazeService.TrackEvent(eventName, new Dictionary<string, object> { { propertyName, propertyValue } }));
        }

        public virtual void SetUserInfo(params (string key, string value)[] attributes)
        {
            // A null or empty list is dropped without calling either backend.
            if (attributes == null || attributes.Length == 0)
                return;

            Send(() => _analyticsService.SetUserInfo(attributes));
        }

        /// <summary>
        /// The new tracker reports back through this instance, so its events take the same Send
        /// path.
        /// </summary>
        public IMarketingInviteTracker StartTrackingInvite(string initiator) => new MarketingInviteTracker(this, initiator);

        /// <summary>
        /// The source is the event name, e.g. "invite_from_more_source_WhatsApp".
        /// </summary>
        public void TrackInviteUse(string source) => TrackEvent(source);

        public void TrackVideoPlayback(string videoId, TimeSpan start, TimeSpan end, TimeSpan duration,
            string entityId, EntityType? entityType, string responseId, string playerName)
        {
            // Times are rounded to one decimal, so 83.456 s becomes 83.5. Math.Round rounds
            // midpoints to even by default, so 2.25 becomes 2.2.
            TrackEvent(VideoPlaybackEvent, new Dictionary<string, object>
            {
                { "video_id", videoId },
                { "start_seconds", Math.Round(start.TotalSeconds, 1) },
                { "end_seconds", Math.Round(end.TotalSeconds, 1) },
                { "duration_seconds", Math.Round(duration.TotalSeconds, 1) },
                { "entity_id", entityId },
                { "entity_type", entityType?.ToString() },
                { "response_id", responseId },
                { "player", playerName }
            });
        }

        /// <summary>
        /// Calls run in the given order, and each failure is caught and logged on its own, so one
        /// backend's exception neither stops the next call nor reaches the caller.
        /// </summary>
        private void Send(params Action[] sends)
        {
            foreach (var send in sends)
            {
                try
                {
                    send();
                }
                catch (Exception ex)
                {
                    _log.Exception(ex);
                }
            }
        }
    }
}
