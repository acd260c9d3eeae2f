/*
 * Starts image downloads ahead of display so that Media items are already fetched when shown.
 * Every public entry point ends in the private Prefetch(Media, ...), which picks a URL. For items
 * with Giphy metadata the URL is resolved asynchronously; otherwise the size service supplies both
 * a URL and a size. The platform prefetcher downloads the URL and reports the elapsed time, which
 * is passed to the network condition service so that later size choices adapt. Giphy downloads
 * carry no size, so ImageNetworkConditionService.AddTime ignores their timings.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services.Imaging.MediaQuality;

namespace RenvaRex.Core.Services.Imaging
{
    public class MediaPrefetcherService : IMediaPrefetcherService
    {
        private readonly IPlatformMediaPrefecherService _platformPrefecher;
        private readonly IImageNetworkConditionService _imageDisplayTimeService;
        private readonly IMediaSizeService _imageSizeService;

        public MediaPrefetcherService(IPlatformMediaPrefecherService platformMediaPrefecherService,
            IImageNetworkConditionService imageDisplayTimeService,
            IMediaSizeService imageSizeService)
        {
            _platformPrefecher = platformMediaPrefecherService;
            _imageDisplayTimeService = imageDisplayTimeService;
            _imageSizeService = imageSizeService;
        }

        private void Prefetch(Media media, bool considerNetworkLimit, int containerWidth)
        {
            if (media == null)
            {
                return;
            }

            if (media != null && media.GiphyMediaMetadata != null)
            {
                // This branch starts the URL lookup and returns immediately, so the caller does
                // not wait for the Giphy prefetch to begin.
                _imageSizeService.GetGiphyUrlAsync(media, false)
                    .ContinueWith((t) =>
                    {
                        // t.Result rethrows inside this continuation if the lookup faulted.
                        string? url = t.Result;
                        if (url == null)
                        {
                            return;
                        }

                        // Passes a null size, so the timing reported for this download is
                        // discarded by AddTime.
                        Prefetch(url, default);
                    });
                return;
            }

            if (media?.MediaUri != null)
            {
                // Reached only for media without Giphy metadata but with a MediaUri. Media with
                // neither is skipped.
                var (url, size) = _imageSizeService.GetImageUrl(media, considerNetworkLimit, containerWidth);
                Prefetch(url, size);
            }
        }

        private void Prefetch(string url, int? size)
        {
            _platformPrefecher.PrefechImage(url, (time) =>
            {
                // The size chosen at request time is captured here, so the timing is credited to
                // that size's average.
                _imageDisplayTimeService.AddTime(size, time);
            });
        }

        public void PrefetchBest(Media media)
        {
            // Uses no network limit and the media's own width as the container width. A null media
            // falls back to int.MaxValue but then returns early inside Prefetch.
            Prefetch(media, false, media?.Size.Width ?? int.MaxValue);
        }

        public void PrefetchOptimum(Media media, int containerWidth)
        {
            Prefetch(media, true, containerWidth);
        }

        public void Prefetch(IEnumerable<Media> medias, int containerWidth)
        {
            foreach (var media in medias)
            {
                // Every item in a batch goes through the network-limited path.
                PrefetchOptimum(media, containerWidth);
            }
        }

        public void Prefetch(IEnumerable<ISingleMediaEntity> medias, int containerWidth)
        {
            Prefetch(medias.Select(c => c.Photo), containerWidth);
        }

        public void Prefetch(IEnumerable<IPrefetchable> medias, int containerWidth)
        {
            // An entity whose GetMedias returns null contributes nothing to the batch.
            Prefetch(medias.SelectMany(c => c.GetMedias() ?? new List<Media>(0)), containerWidth);
        }

        public void EnsureGiphyMetadataQueued(IEnumerable<ISingleMediaEntity> enumerable)
        {
            foreach (var item in enumerable)
            {
                // Reads GiphyMediaMetadata on each photo and discards the value, so any effect
                // comes from that property's getter.
                var _ = item?.Photo?.GiphyMediaMetadata;
            }
        }
    }
}
