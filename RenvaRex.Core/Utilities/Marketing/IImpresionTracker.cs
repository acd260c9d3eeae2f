/*
 * Tracks impressions under a settable tag. It records when an entity, or an entity's media,
 * becomes visible, and can be cleared.
 */
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IImpresionTracker
    {
        string Tag { get; set; }

        void Clear();
        void EntityBecameVisible(IImpressionTrackableEntity entity);
        void MediaBecameVisible(Media media, IImpressionTrackableEntity entity);
    }
}
