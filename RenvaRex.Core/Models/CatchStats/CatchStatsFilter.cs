using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Models.CatchStats
{
    /// <summary>
    /// Filters of the catch stats screens. Id lists start empty; CatchAndRelease and IsTrophyCatch
    /// hold the chosen yes/no option text, null for all.
    /// </summary>
    public class CatchStatsFilter : IDateFilterSettings
    {
        public List<string> FishSpeciesIds { get; set; } = new List<string>();
        public List<string> BodyOfWaterIds { get; set; } = new List<string>();
        public List<string> TackleGearProductIds { get; set; } = new List<string>();
        public List<string> FishingTechniques { get; set; } = new List<string>();
        public List<string> WaypointTypes { get; set; } = new List<string>();
        public IList<string> Years { get; set; } = new List<string>();
        public IList<string> Months { get; set; } = new List<string>();
        public DateTime? DayFrom { get; set; }
        public DateTime? DayTo { get; set; }
        public int? DaysAgo { get; set; }
        public string CatchAndRelease { get; set; }
        public string IsTrophyCatch { get; set; }

        /// <summary>
        /// True when any filter narrows the results.
        /// </summary>
        public bool IsFiltered =>
            FishSpeciesIds?.Any() == true
            || BodyOfWaterIds?.Any() == true
            || TackleGearProductIds?.Any() == true
            || FishingTechniques?.Any() == true
            || WaypointTypes?.Any() == true
            || Years?.Any() == true
            || Months?.Any() == true
            || HasCustomDates()
            || DaysAgo.HasValue
            || !string.IsNullOrEmpty(CatchAndRelease)
            || !string.IsNullOrEmpty(IsTrophyCatch);

        /// <summary>
        /// True when a start or end day was picked.
        /// </summary>
        public bool HasCustomDates() => DayFrom.HasValue || DayTo.HasValue;

        /// <summary>
        /// True when both filters select the same values; list order does not matter.
        /// </summary>
        public bool SameAs(CatchStatsFilter other)
        {
            if (other == null)
                return false;

            return SameItems(FishSpeciesIds, other.FishSpeciesIds)
                && SameItems(BodyOfWaterIds, other.BodyOfWaterIds)
                && SameItems(TackleGearProductIds, other.TackleGearProductIds)
                && SameItems(FishingTechniques, other.FishingTechniques)
                && SameItems(WaypointTypes, other.WaypointTypes)
                && SameItems(Years, other.Years)
                && SameItems(Months, other.Months)
                && DayFrom == other.DayFrom
                && DayTo == other.DayTo
                && DaysAgo == other.DaysAgo
                && CatchAndRelease == other.CatchAndRelease
                && IsTrophyCatch == other.IsTrophyCatch;
        }

        /// <summary>
        /// A copy with its own lists, so editing it leaves this filter unchanged.
        /// </summary>
        public CatchStatsFilter Clone() => new CatchStatsFilter
        {
            FishSpeciesIds = FishSpeciesIds?.ToList(),
            BodyOfWaterIds = BodyOfWaterIds?.ToList(),
            TackleGearProductIds = TackleGearProductIds?.ToList(),
            FishingTechniques = FishingTechniques?.ToList(),
            WaypointTypes = WaypointTypes?.ToList(),
            Years = Years?.ToList(),
            Months = Months?.ToList(),
            DayFrom = DayFrom,
            DayTo = DayTo,
            DaysAgo = DaysAgo,
            CatchAndRelease = CatchAndRelease,
            IsTrophyCatch = IsTrophyCatch,
        };

        private static bool SameItems(IEnumerable<string> a, IEnumerable<string> b) =>
            new HashSet<string>(a ?? Enumerable.Empty<string>()).SetEquals(b ?? Enumerable.Empty<string>());
    }
}
