using System;
using System.Collections.Generic;
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Sends usage events and user attributes to the analytics and marketing services.
    /// </summary>
    public interface IMarketingTracker
    {
        void TrackEvent(string eventName);

        void TrackEvent(string eventName, IDictionary<string, object> properties);

        /// <summary>
        /// An event with a single property.
        /// </summary>
        void TrackEvent(string eventName, string propertyName, object propertyValue);

        /// <summary>
        /// Sets attributes of the signed-in user; a null value clears the attribute.
        /// </summary>
        void SetUserInfo(params (string key, string value)[] attributes);

        /// <summary>
        /// Starts tracking an invite flow opened from the given place (the initiator).
        /// </summary>
        IMarketingInviteTracker StartTrackingInvite(string initiator);

        void TrackInviteUse(string source);

        /// <summary>
        /// Reports a watched stretch of a video, from start to end, within a video of the given
        /// duration; the entity is the post or ad showing it.
        /// </summary>
        void TrackVideoPlayback(string videoId, TimeSpan start, TimeSpan end, TimeSpan duration,
            string entityId, EntityType? entityType, string responseId, string playerName);
    }
}
