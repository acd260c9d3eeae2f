/*
 * Keeps an exponential moving average of download time for each image size and from these derives
 * ImageUpperLimit, the largest size to request. SetAvailableSizes must run first: it fixes the
 * size list, starts the limit at the last size and creates zeroed averages keyed by size. Each
 * AddTime call updates one size's average and re-evaluates the limit through a chain of cases in
 * UpdateDisplayTimeMax. A log line is written only when the limit changes.
 */
namespace RenvaRex.Core.Services.Imaging.MediaQuality
{
    public class ImageNetworkConditionService : IImageNetworkConditionService
    {
        enum ReasonDisplayTimeImprovement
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

        private readonly INativeLogging _nativeLogging;

        private int _displayTimeMaxSize;
        public int ImageUpperLimit => _displayTimeMaxSize;

        private const int AVG_OVER = 4;
        /// <summary>
        /// Each new sample gets weight 0.4. Starting from 0, a 1000 ms sample gives 400, and a
        /// second 1000 ms sample gives 400 + 240 = 640.
        /// </summary>
        private const double K = 0.4;
        /// <summary>
        /// UpdateDisplayTimeMax walks this dictionary with Skip and TakeWhile, so it depends on
        /// enumeration following the order of Sizes.
        /// </summary>
        private Dictionary<int, (double Ema, DateTime? updateTime)> _lastEmas;
        private List<int?> Sizes;

        public ImageNetworkConditionService(INativeLogging nativeLogging)
        {
            _nativeLogging = nativeLogging;
        }

        public void SetAvailableSizes(IEnumerable<int?> sizes)
        {
            Sizes = sizes.ToList();
            // The list must be non-empty and contain no null entries, because .Value throws on
            // null and duplicate sizes make ToDictionary throw.
            _displayTimeMaxSize = Sizes.Last()!.Value;
            _lastEmas = Sizes.ToDictionary(c => c!.Value, c => new ValueTuple<double, DateTime?>(0, null));
        }

        public void AddTime(int? size, long miliseconds)
        {
            if (!size.HasValue)
            {
                return;
            }

            // A size that was not passed to SetAvailableSizes throws KeyNotFoundException here.
            var newEma = (miliseconds * K) + (_lastEmas[size.Value].Ema * (1.0 - K));
            _lastEmas[size.Value] = (newEma, DateTime.Now);
            UpdateDisplayTimeMax(newEma);
        }

        private void UpdateDisplayTimeMax(double mostRecentAvg)
        {
            var upperAmount = 0;
            var displayTimeMaxSizeTemp = _displayTimeMaxSize;
            var ageLimit = DateTime.Now.AddSeconds(-600);
            // An entry passes if its average is at most 1500 ms or it was last updated more than
            // 600 s ago. A size that has never been measured has a null time and an average of 0,
            // so it passes.
            Func<(double Ema, DateTime? updateTime), bool> validAvg =
                value => value.updateTime! < ageLimit || value.Item1 <= 1500;
            // Matches only sizes measured within the last 600 s that have a nonzero average. The
            // null time of a never-measured size makes the comparison false.
            Func<(double Ema, DateTime? updateTime), bool> invalidAvg =
                value => value.updateTime! > ageLimit && value.Item1 > 0;
            var higherSize = Sizes.Last()!.Value;
            // The leading run of sizes that pass validAvg. It is lazy, so it is evaluated again
            // when used below.
            var validEmas = _lastEmas
                .Skip(upperAmount)
                .TakeWhile(c => validAvg(c.Value));
            // The last entry of that run. If the first size already fails, this is the default
            // pair with Key 0.
            var firstNonvalid = validEmas.LastOrDefault();

            var avgs = _lastEmas.Where(c => invalidAvg(c.Value)).ToList();
            var avgOverall = avgs.Count > 0 ? avgs.Average(c => c.Value.Item1) : 0;

            ReasonDisplayTimeImprovement? reason = null;
            if (firstNonvalid.Key == 0)
            {
                // When no leading size passes, the limit falls back to the first size in the list.
                _displayTimeMaxSize = Sizes[upperAmount]!.Value;
                reason = ReasonDisplayTimeImprovement.NoneBelowMaxAcceptable;
            }
            else if (avgOverall < 500)
            {
                // Also chosen when no size was measured recently, because avgOverall is then 0.
                // For example, recent averages of 300 and 600 give 450, which sets the last size.
                _displayTimeMaxSize = higherSize;
                reason = ReasonDisplayTimeImprovement.ValidOverallIsGood;
            }
            else if (mostRecentAvg < 100)
            {
                // A newest average under 100 ms lifts the limit to the last size, even if the
                // overall mean is 500 ms or more.
                _displayTimeMaxSize = higherSize;
                reason = ReasonDisplayTimeImprovement.LastAvgIsTooFast;
            }
            else if (firstNonvalid.Key == higherSize)
            {
                // The passing run reaches the last size, so the limit becomes that size.
                _displayTimeMaxSize = firstNonvalid.Key;
                reason = ReasonDisplayTimeImprovement.AllAvgInsideGoodRange;
            }
            else
            {
                // The last size in the passing run that also has a recent, nonzero measurement.
                var lastValid = validEmas.Where(c => invalidAvg(c.Value)).LastOrDefault();
                if (lastValid.Key == 0)
                {
                    _displayTimeMaxSize = higherSize;
                    reason = ReasonDisplayTimeImprovement.NoValidAvg;
                }
                else if (lastValid.Value.Item1 > 300)
                {
                    // The most recent passing measurement is slower than 300 ms, so the limit
                    // stays at the end of the run.
                    _displayTimeMaxSize = firstNonvalid.Key;
                    reason = ReasonDisplayTimeImprovement.LastAcceptable;
                }
                else
                {
                    var previousGoodSpeed = lastValid.Value.Item2 > DateTime.Now.AddSeconds(-10);

                    var willImprove = lastValid.Value.Item1 > 0 && (previousGoodSpeed || mostRecentAvg <= 300);
                    // Steps one size past the run when that measurement is under 10 s old or the
                    // newest average is at most 300 ms. With sizes [a,b,c,d] and a run ending at
                    // b, an improvement moves the limit to c.
                    var sizeWillBeIndex = Sizes.IndexOf(firstNonvalid.Key) + (willImprove ? 1 : 0);
                    if (sizeWillBeIndex >= Sizes.Count)
                    {
                        sizeWillBeIndex = Sizes.Count - 1;
                    }

                    _displayTimeMaxSize = Sizes[sizeWillBeIndex]!.Value;
                    reason = willImprove
                        ? ReasonDisplayTimeImprovement.PreviousGoodEnought
                        : ReasonDisplayTimeImprovement.PreviousGoodButNotEnought;
                }
            }

            // Compares with the value saved on entry, so unchanged limits produce no log.
            if (displayTimeMaxSizeTemp != _displayTimeMaxSize)
            {
                var loggingReasonTag = string.Empty;
                if(reason.HasValue)
                {
                    loggingReasonTag = reason switch
                    {
                        ReasonDisplayTimeImprovement.NoneBelowMaxAcceptable => "No avgs in acceptable range",
                        ReasonDisplayTimeImprovement.LastAcceptable => "Last in acceptable range",
                        ReasonDisplayTimeImprovement.PreviousGoodButNotEnought => "Almost improved",
                        ReasonDisplayTimeImprovement.PreviousGoodEnought => "Good enough to improve",
                        ReasonDisplayTimeImprovement.ValidOverallIsGood => "Avg over all recent avgs is good",
                        ReasonDisplayTimeImprovement.LastAvgIsTooFast => "Last size avg is too fast",
                        ReasonDisplayTimeImprovement.AllAvgInsideGoodRange => "All avg inside good range",
                        ReasonDisplayTimeImprovement.NoValidAvg => "No valid avg",
                        _ => string.Empty
                    };
                }

                // The mean of every size's nonzero average, regardless of age, truncated to a
                // whole number.
                var averageDisplayTime = (long)_lastEmas.Select(c => c.Value.Item1).Where(c => c > 0).Average();
                _nativeLogging.NativeInfo("FAImageLoader", $"Maximum download size based on display time set to {_displayTimeMaxSize} due to: {loggingReasonTag}; Avg Download Time: {averageDisplayTime} ms;");
            }
        }
    }
}
