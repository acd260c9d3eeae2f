/*
 * Declares prefetching of Media through void methods, so callers get no completion signal.
 * PrefetchBest takes no size, while the other methods take a containerWidth. The three Prefetch
 * overloads accept sequences of Media, ISingleMediaEntity or IPrefetchable.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;

namespace RenvaRex.Core.Services.Imaging;

public interface IMediaPrefetcherService
{
    void PrefetchBest(Media media);

    void PrefetchOptimum(Media media, int containerWidth);

    void Prefetch(IEnumerable<Media> medias, int containerWidth);

    void Prefetch(IEnumerable<ISingleMediaEntity> medias, int containerWidth);

    void Prefetch(IEnumerable<IPrefetchable> medias, int containerWidth);

    void EnsureGiphyMetadataQueued(IEnumerable<ISingleMediaEntity> enumerable);
}
