/*
 * Chooses which resized variant of an image URL to request from a fixed ladder of widths, taking
 * the smallest of the caller's widths, the media width and an adaptive ceiling. The ceiling starts
 * from the connection type and is reset whenever connectivity changes. AddTime then folds each
 * measured load time into a per-width exponential moving average and calls UpdateDisplayTimeMax to
 * pick a new ceiling. A resized URL is formed by inserting "_<width>" before the last dot, and the
 * cache lookups walk the same ladder to find the largest cached variant. Video resolution is
 * picked from a separate ladder of heights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Services.Imaging
{
    public class ImageSizeService : IImageSizeService
    {
        public const int FeedMaxSize = 640;

        private readonly INetworking _networking;
        private readonly ILog _log;
        /// <summary>
        /// Ceiling derived from load timings; GetImageUriAndSizeForPlaceholder applies it unless
        /// the caller passes containsCache.
        /// </summary>
        private int _displayTimeMaxSize;

        /// <summary>
        /// Ceiling set by the connection type; int.MaxValue means the network imposes no limit.
        /// </summary>
        private int _networkTypeMaxSize = int.MaxValue;
        private const int AVG_OVER = 4;

        /// <summary>
        /// Ordered largest first, so FirstOrDefault picks the tallest height that fits.
        /// </summary>
        private readonly List<int?> VideoHeights = new List<int?>() { 1080, 720, 480, 360, 240, 144 };

        /// <summary>
        /// Ordered ascending, so Last and LastOrDefault after a filter give the largest width that
        /// passes.
        /// </summary>
        private readonly List<int?> Sizes = new List<int?>() { 80, 150, 240, 320, 480, 640, 750, 1080 };

        /// <summary>
        /// For each width: the moving average of load time in milliseconds, and the time of the
        /// last sample, which stays null until one arrives.
        /// </summary>
        private Dictionary<int, (double, DateTime?)> _lastEmas;

        /// <summary>
        /// Weight of the newest sample in the moving average.
        /// </summary>
        const double K = 0.4;

        private enum ReasonDisplayTimeImprovement
        {
            NoneBelowMaxAcceptable,
            ValidOverallIsGood,
            LastAcceptable,
            PreviousGoodButNotEnought,
            PreviousGoodEnought,
            LastAvgIsTooFast,
            AllAvgInsideGoodRange,
            NoValidAvg
        }

        public ImageSizeService(INetworking networking, ILog log)
        {
            _networking = networking;
            _networking.ConnectivityChanged += (_, __) => ConnectivityChanged();
            _log = log;
            _displayTimeMaxSize = Sizes.Last().Value;

            _lastEmas = Sizes.ToDictionary(c => c.Value, c => (0d, (DateTime?)null));

            // Applies the connection-type ceiling at once, replacing the 1080 set above.
            ConnectivityChanged();
        }

        private void ConnectivityChanged()
        {
            _networkTypeMaxSize = int.MaxValue;
            // Wi-Fi, unknown connections and unlisted mobile types leave no network ceiling.
            if (_networking.ConnectionType == ConnectionType.Mobile)
            {
                switch (_networking.MobileConnectionType)
                {
                    case MobileConnectionType.G2:
                        _networkTypeMaxSize = 150;
                        break;
                    case MobileConnectionType.G3:
                        _networkTypeMaxSize = 320;
                        break;
                    case MobileConnectionType.LTE:
                        _networkTypeMaxSize = 750;
                        break;
                }
            }

            // The timing ceiling opens up to the network ceiling and all averages are discarded,
            // so timings taken on the previous connection no longer count.
            _displayTimeMaxSize = _networkTypeMaxSize;
            _lastEmas = _lastEmas = Sizes.ToDictionary(c => c.Value, c => (0d, (DateTime?)null));
        }

        private void UpdateDisplayTimeMax(double mostRecentAvg)
        {
            bool containsTimedOutAvg = false;
            var ageLimit = DateTime.Now.AddMinutes(-10);

            // Largest ladder width the network allows, e.g. 750 on LTE or 1080 when unrestricted.
            int currentMax = Sizes.Where(c => c <= _networkTypeMaxSize).Last().Value;
            // Walks widths from the smallest upward and stops at the first one whose recent
            // average exceeds 1500 ms; stale widths count as acceptable, and so do never-timed
            // ones, because a null timestamp compares false and their average is 0.
            var withinBenchmarkTypeValids = _lastEmas.TakeWhile(c => c.Key <= _networkTypeMaxSize && ReturnInvalidIfAccessedBeforeAgeLimit(c.Value)); // order by size asc

            // Largest width in that prefix; Key is 0 when even the smallest width fails.
            var bestAvg = withinBenchmarkTypeValids.LastOrDefault();
            var withinGoodRange = _lastEmas.Where(c => c.Key <= _networkTypeMaxSize && ReturnAvgIfItsVeryValid(c.Value));
            // Mean of the averages sampled within the last 10 minutes, or 0 when there are none,
            // which lands in the branch allowing the full network width.
            var overallAverage = withinGoodRange.Count() > 0 ? withinGoodRange.Average(c => c.Value.Item1) : 0;

            ReasonDisplayTimeImprovement? reason;

            if (bestAvg.Key == 0)
            {
                _displayTimeMaxSize = Sizes.First().Value;
                reason = ReasonDisplayTimeImprovement.NoneBelowMaxAcceptable;
            }
            else if (overallAverage < 500)
            {
                _displayTimeMaxSize = currentMax;
                reason = ReasonDisplayTimeImprovement.ValidOverallIsGood;
            }
            else if (mostRecentAvg < 100)
            {
                _displayTimeMaxSize = currentMax;
                reason = ReasonDisplayTimeImprovement.LastAvgIsTooFast;
            }
            else if (bestAvg.Key == currentMax)
            {
                _displayTimeMaxSize = bestAvg.Key;
                reason = ReasonDisplayTimeImprovement.AllAvgInsideGoodRange;
            }
            else
            {
                // Largest width in the prefix with a positive average sampled within 10 minutes.
                var secondBestAvg = withinBenchmarkTypeValids.Where(c => ReturnAvgIfItsVeryValid(c.Value)).LastOrDefault();

                if (secondBestAvg.Key == 0)
                {
                    _displayTimeMaxSize = currentMax;
                    reason = ReasonDisplayTimeImprovement.NoValidAvg;
                }
                else if (secondBestAvg.Value.Item1 > 300)
                {
                    _displayTimeMaxSize = bestAvg.Key;
                    reason = ReasonDisplayTimeImprovement.LastAcceptable;
                }
                else
                {
                    // Steps one width above bestAvg when this width was sampled in the last 10 s
                    // or the latest sample took at most 300 ms, clamped to the last width.
                    // Example: prefix ends at 320, whose average is 250 ms from 5 s ago, latest
                    // sample 1800 ms: index 3 + 1 gives 480.
                    var accessedRecently = secondBestAvg.Value.Item1 > 0 && secondBestAvg.Value.Item2 > DateTime.Now.AddSeconds(-10);
                    var expectedSize = accessedRecently || mostRecentAvg <= 300;

                    var idx = Sizes.IndexOf(bestAvg.Key) + (expectedSize ? 1 : 0);
                    if (idx >= Sizes.Count)
                    {
                        idx = Sizes.Count - 1;
                    }

                    _displayTimeMaxSize = Sizes[idx].Value;
                    reason = expectedSize ? ReasonDisplayTimeImprovement.PreviousGoodEnought : ReasonDisplayTimeImprovement.PreviousGoodButNotEnought;
                }
            }

            bool ReturnInvalidIfAccessedBeforeAgeLimit((double, DateTime?) value)
            {
                if (value.Item2 < ageLimit)
                {
                    containsTimedOutAvg = true;
                    return true;
                }

                if (value.Item1 <= 1500)
                {
                    return true;
                }

                return false;
            }

            bool ReturnAvgIfItsVeryValid((double, DateTime?) value)
                => value.Item2 > ageLimit && value.Item1 > 0;
        }

        /// <summary>
        /// Builds a diagnostic line per width within the network ceiling. It is labelled IN when
        /// the average is stale or zero, LO above 2000 ms, OK above 300 ms, UP when positive and
        /// sampled in the last 10 s, otherwise HI, and the average follows in seconds.
        /// </summary>
        private string GetAvgs(DateTime ageLimit)
            => string.Join(", ", _lastEmas.Where(c => c.Key <= _networkTypeMaxSize).Select(c => $"{((c.Value.Item2 < ageLimit || c.Value.Item1 == 0) ? "IN" : c.Value.Item1 > 2000 ? "LO" : c.Value.Item1 > 300 ? "OK" : (c.Value.Item1 > 0 && c.Value.Item2 > DateTime.Now.AddSeconds(-10)) ? "UP" : "HI")} {(c.Value.Item1 / 1000):0.0}"));

        /// <summary>
        /// Returns a short label for the current connection, or "UNKN" for anything unlisted.
        /// </summary>
        private string GetConnectionTypeName()
        {
            if (_networking.ConnectionType == ConnectionType.Wifi)
            {
                return "WIFI";
            }

            if (_networking.ConnectionType == ConnectionType.Mobile)
            {
                switch (_networking.MobileConnectionType)
                {
                    case MobileConnectionType.G2:
                        return "EDGE";
                    case MobileConnectionType.G3:
                        return "3G";
                    case MobileConnectionType.LTE:
                        return "LTE";
                }
            }
            return "UNKN";
        }

        /// <summary>
        /// Returns up to three URLs laid out by count: one image at full width, two side by side at
        /// half width, and for three or more only the first three, with the first spanning full
        /// width unless it is taller than wide.
        /// </summary>
        public (string uri, int? size)[] GetExpectedImageUrlForMedias(IEnumerable<Media> medias, int containerWidthPixels, int maximum)
        {
            if (medias == null)
            {
                return Array.Empty<(string, int?)>();
            }

            // Materialises the sequence so Count, First and ElementAt do not enumerate the source
            // repeatedly.
            medias = medias.ToList();

            switch (medias.Count())
            {
                case 0:
                    return Array.Empty<(string, int?)>();

                case 1:
                    return new[] { GetUrl(medias.First(), false) };

                case 2:
                    return new[]
                    {
                        GetUrl(medias.First(), true),
                        GetUrl(medias.Last(), true),
                    };

                default:
                    var first = medias.First();
                    var top = GetUrl(medias.First(), first?.Size != null && first.Size.Height > first.Size.Width);
                    var left = GetUrl(medias.ElementAt(1), true);
                    var right = GetUrl(medias.ElementAt(2), true);
                    return new[] { top, left, right };
            }

            (string uri, int? size) GetUrl(Media media, bool halfSize)
            {
                // A missing media or size yields the raw URI with no size, skipping resizing.
                if (media == null || media.Size == null)
                {
                    return (media?.MediaUri, null);
                }

                return GetImageUriAndSizeForPlaceholder(media.MediaUri, false, media.Size.Width, halfSize ? containerWidthPixels / 2 : containerWidthPixels, maximum);
            }
        }

        /// <summary>
        /// Returns the largest ladder width not above mediaMaxWidth whose rewritten URL is in the
        /// cache, or (null, null) if none is. Below the smallest width, the original URI is
        /// returned only when it is itself cached.
        /// </summary>
        public (string uri, int? size) GetCachedUrlAndSize(string uri, int mediaMaxWidth, Func<string, bool> isInCache)
        {
            if (mediaMaxWidth < Sizes[0] && isInCache(uri))
                return (uri, default(int?));

            return Sizes
                .Where(c => c <= mediaMaxWidth)
                .Select(size => (ReplaceUrl(uri, size), size))
                .Where(t => isInCache(t.Item1))
                .LastOrDefault();
        }

        /// <summary>
        /// Same walk as GetCachedUrlAndSize but returns the cached object. Below the smallest
        /// width, it returns the lookup of the original URI even when that lookup yields null.
        /// </summary>
        public (T image, string uri, int? size) GetCachedImageAndSize<T>(string uri, int mediaMaxWidth, Func<string, T> getInCache) where T : class
        {
            if (mediaMaxWidth < Sizes[0])
                return (getInCache(uri), uri, default(int?));

            return Sizes
                .Where(c => c <= mediaMaxWidth)
                .Select(size =>
                {
                    var _uri = ReplaceUrl(uri, size);
                    return (getInCache(_uri), _uri, size);
                })
                .Where(t => t.Item1 != null)
                .LastOrDefault();
        }

        /// <summary>
        /// Below the smallest ladder width, it logs an exception and returns the URI unchanged with
        /// size 80.
        /// </summary>
        public (string uri, int? size) GetImageUriAndSizeForPlaceholder(string uri, bool containsCache, int mediaMaxWidth, params int[] widthsPixels)
        {
            if (mediaMaxWidth < Sizes[0])
            {
                _log.Exception(new ArgumentException($"No suitable size found for mediaMaxWidth = {mediaMaxWidth} returning Sizes[0]"));
                return (uri, Sizes[0]);
            }

            var limit = new[] { containsCache ? int.MaxValue : _displayTimeMaxSize, mediaMaxWidth };

            // Example: ceiling 750, media width 1200, widths 540 and 1080 give a minimum of 540,
            // so the size is 480 and "a.jpg" becomes "a_480.jpg"; a minimum under 80 falls back to
            // 80.
            int max = limit.Union(widthsPixels).Min();
            var size = Sizes.Where(c => c <= max).LastOrDefault() ?? Sizes.First();
            return (ReplaceUrl(uri, size), size);
        }

        /// <summary>
        /// Passing containsCache as true ignores the timing ceiling, so the width is limited only
        /// by the media's own width; the height is scaled from it.
        /// </summary>
        public MediaSize GetMaximumSize(Media media)
        {
            var url = GetImageUriAndSizeForPlaceholder(media.MediaUri, true, media.Size.Width);
            int w = url.size ?? media.Size.Width;
            int h = media.Size.GetScaledHeight(w);

            return new MediaSize { Width = w, Height = h };
        }

        /// <summary>
        /// Requests of 1980 or more return 0 by 0.
        /// </summary>
        public MediaSize GetIdealVideoResolution(Media media, int maximumSize)
        {
            if (maximumSize < 1980)
            {
                var maxHeight = media.Size.GetScaledHeight(maximumSize);
                // Takes the tallest ladder height not above the scaled height, e.g. 480 when the
                // scaled height is 607, falling back to 144.
                int height = VideoHeights.FirstOrDefault(h => h <= maxHeight) ?? 144;

                return new MediaSize(media.Size.GetScaleWidth(height), height);
            }
            else
            {
                return new MediaSize(0, 0);
            }
        }

        public string GetBestImageUrl(Media media)
        {
            var url = GetImageUriAndSizeForPlaceholder(media.MediaUri, true, media.Size.Width);
            return url.uri;
        }

        /// <summary>
        /// Inserts "_&lt;size&gt;" before the last dot; blank URLs and URLs without a dot come back
        /// unchanged.
        /// </summary>
        private string ReplaceUrl(string url, int? size)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return url;
            }

            var i = url.LastIndexOf("."); //Might have false positive.
            if (i >= 0)
            {
                url = url.Insert(i, $"_{size}");
            }

            return url;
        }

        /// <summary>
        /// The size must be a ladder width, since the dictionary indexer throws for any other key;
        /// a null size records nothing.
        /// </summary>
        public void AddTime(int? size, long miliseconds)
        {
            if (size.HasValue)
            {
                var s = size.Value;
                var lastValue = _lastEmas[s];
                // Example with K = 0.4: a previous average of 400 and a new sample of 1000 ms give
                // 400 + 240 = 640.
                var avg = (miliseconds * K) + (lastValue.Item1 * (1 - K));
                _lastEmas[s] = (avg, DateTime.Now);

                UpdateDisplayTimeMax(avg);
            }
        }
    }
}
