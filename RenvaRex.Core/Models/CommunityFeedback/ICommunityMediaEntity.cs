/*
 * Entity holding a batch of media, an optional total count and a pagination token for the rest.
 */
namespace RenvaRex.Core.Models.CommunityFeedback
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Imaging;
    using System.Collections.Generic;

    public interface ICommunityMediaEntity : IId
    {
        EntityType Type { get; }

        IEnumerable<Media> Media { get; }

        int? MediaTotalCount { get; }

        string MediaPaginationToken { get; }
    }
}
