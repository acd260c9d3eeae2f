/*
 * Impressions are deduplicated with two hash sets guarded by one lock: one holds entity keys and
 * the other holds pairs of media key and entity key. The lock covers only the check-and-add, and
 * events are built and sent outside it. When two threads report the same entity, HashSet.Add under
 * the lock lets only one of them go on. For a newly seen entity, the first matching interface
 * picks the event, with ads checked before campaigns, and BaseProperties supplies the shared
 * properties.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Reports the first time each entity, and each media of an entity, becomes visible since the
    /// last Clear. Ads are reported with their placement, campaigns with their campaign, and ads
    /// served by the platform SDK also get their impression recorded there. Events carry the
    /// tracker's Tag, the screen or list that showed them.
    /// </summary>
    public class ImpresionTracker : IImpresionTracker
    {
        public const string EntityImpressionEvent = "entity_impression";
        public const string AdImpressionEvent = "ad_impression";
        public const string CampaignImpressionEvent = "campaign_impression";
        public const string MediaImpressionEvent = "media_impression";

        private readonly IMarketingTracker _marketingTracker;
        private readonly IPlatformAdsTracker _platformAdsTracker;
        /// <summary>
        /// Held for every read and write of both seen sets, so Clear cannot interleave with a
        /// check-and-add.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Each entry is either an (id, type) tuple or the entity object, as KeyOf returns. Tuples
        /// compare by value, so two row objects that both have Id "42" and the same type count as
        /// one. An entity without an id is compared by its own equality.
        /// </summary>
        private readonly HashSet<object> _seenEntities = new HashSet<object>();
        /// <summary>
        /// Pairs mean the same media shown under two entities is reported once for each; a null
        /// entity gives null as the second item.
        /// </summary>
        private readonly HashSet<(object, object)> _seenMedia = new HashSet<(object, object)>();

        public ImpresionTracker(IMarketingTracker marketingTracker, IPlatformAdsTracker platformAdsTracker)
        {
            _marketingTracker = marketingTracker;
            _platformAdsTracker = platformAdsTracker;
        }

        /// <summary>
        /// Read each time an event is built, so a change affects only later events; a null Tag is
        /// sent as a null "tag" value.
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// After this, every entity and media is reported again the next time it becomes visible.
        /// </summary>
        public void Clear()
        {
            lock (_lock)
            {
                _seenEntities.Clear();
                _seenMedia.Clear();
            }
        }

        public void EntityBecameVisible(IImpressionTrackableEntity entity)
        {
            if (entity == null)
                return;

            lock (_lock)
            {
                // Add returns false for a key that is already present, so a repeat stops here
                // before any tracking.
                if (!_seenEntities.Add(KeyOf(entity)))
                    return;
            }

            // Runs for any external ad, whichever branch below sends the analytics event.
            if (entity is IExternalAdTrackableEntity externalAd)
                _platformAdsTracker.EntityBecameVisible(externalAd);

            var properties = BaseProperties(entity);
            // Order matters: an entity that implements both the ad and campaign interfaces takes
            // the ad branch, and campaign events carry no placement.
            switch (entity)
            {
                case IAdTrackableEntity ad:
                    properties["title"] = ad.Title;
                    properties["advertiser"] = ad.AdAdvertiser;
                    // A null AdvertisementType gives a null value rather than throwing.
                    properties["advertisement_type"] = ad.AdvertisementType?.ToString();
                    AddPlacement(entity, properties);
                    _marketingTracker.TrackEvent(AdImpressionEvent, properties);
                    break;
                case ICampaignImpressionTrackableEntity campaign:
                    properties["campaign_id"] = campaign.CampaignId;
                    _marketingTracker.TrackEvent(CampaignImpressionEvent, properties);
                    break;
                default:
                    AddPlacement(entity, properties);
                    _marketingTracker.TrackEvent(EntityImpressionEvent, properties);
                    break;
            }
        }

        public void MediaBecameVisible(Media media, IImpressionTrackableEntity entity)
        {
            if (media == null)
                return;

            lock (_lock)
            {
                // Media without a MediaUri fall back to the media object itself as the key, so
                // only that same object is deduplicated.
                if (!_seenMedia.Add((media.MediaUri ?? (object)media, entity == null ? null : KeyOf(entity))))
                    return;
            }

            // With a null entity, the event carries only "tag" and "media".
            var properties = BaseProperties(entity);
            properties["media"] = media.MediaUri;
            _marketingTracker.TrackEvent(MediaImpressionEvent, properties);
        }

        private Dictionary<string, object> BaseProperties(IImpressionTrackableEntity entity)
        {
            // Each later key is added only when the entity implements its interface, so a missing
            // key means the interface is absent rather than a null value.
            var properties = new Dictionary<string, object> { { "tag", Tag } };
            if (entity is IId id)
                properties["entity_id"] = id.Id;
            if (entity is IEntityType type)
                properties["entity_type"] = type.Type.ToString();
            if (entity is IResponseEntity response)
                properties["response_id"] = response.ResponseId;
            return properties;
        }

        private static void AddPlacement(IImpressionTrackableEntity entity, Dictionary<string, object> properties)
        {
            if (entity is IAdPlacementTrackableEntity placement)
            {
                properties["ad_position"] = placement.AdPosition;
                properties["ad_page"] = placement.AdPage;
            }
        }

        /// <summary>
        /// An entity with an id is known by its id and type, so a rebuilt row is not counted
        /// twice; any other entity by itself.
        /// </summary>
        private static object KeyOf(IImpressionTrackableEntity entity) =>
            entity is IId id && !string.IsNullOrEmpty(id.Id)
                ? (id.Id, (entity as IEntityType)?.Type)
                : entity;
    }
}
