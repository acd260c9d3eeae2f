/*
 * Defines the stored shapes for recently used items and keeps the recent-search history for map
 * and tackle gear searches in preferences. Each history entry is a RecentlyUsedSearch that holds
 * either a typed search term or a chosen result, told apart by Type. SearchRecentlyUsedManager
 * routes each public call by SearchType to the matching preferences list, removes any earlier copy
 * of the entry, puts the entry first and caps the list at 30. Map lists find earlier copies
 * through Equals; tackle gear lists find them by term or by result Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities.Preferences
{
    public class RecentlyUsedEntity
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public Media Photo { get; set; }
    }

    public class RecentlyUsedSearch<TModel>
        where TModel: class
    {
        public RecentType Type { get; set; }
        public string SearchTerm { get; set; }
        public TModel Result { get; set; }

        /// <summary>
        /// True for a non-blank search term, or for a result that is an instance of
        /// TExpectedResultType. A null Result always fails the is test.
        /// </summary>
        public bool CanBeBuiltIntoDataItemOfResultType<TExpectedResultType>()
        {
            return (Type == RecentType.SearchTerm && !string.IsNullOrWhiteSpace(this.SearchTerm)) ||
                (Type == RecentType.Result && this.Result is TExpectedResultType);
        }

        /// <summary>
        /// Equality follows only this instance's Type: a search-term entry compares terms, and any
        /// other entry compares Result through its Equals. A null Result is never equal to
        /// anything.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is RecentlyUsedSearch<TModel> other)
            {
                if (Type == RecentType.SearchTerm)
                {
                    return SearchTerm == other.SearchTerm; 
                }
                else
                {
                    return Result?.Equals(other?.Result) ?? false;
                }
            }
            return false;
        }

        /// <summary>
        /// Hashes the same field that Equals compares, so equal entries hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            if (Type == RecentType.SearchTerm)
            {
                return SearchTerm?.GetHashCode() ?? 0; 
            }
            else
            {
                return Result?.GetHashCode() ?? 0;
            }
        }
    }

    public class SearchRecentlyUsedManager : ISearchRecentlyUsedManager
    {
        readonly IPreferences _preferences;
        /// <summary>
        /// Cap applied by the private Add, and the default max for Get.
        /// </summary>
        const int MAX_LENGTH = 30;

        public SearchRecentlyUsedManager(IPreferences preferences)
        {
            _preferences = preferences;
        }

        public void Add(SearchType type, string term)
        {
            if (string.IsNullOrWhiteSpace(term))
                return;

            switch (type)
            {
                case SearchType.MapSearch:
                    // Map history uses the plain Remove, which drops the first entry equal to the
                    // new one by Equals.
                    _preferences.RecentlyUsedMapSearch = Add(_preferences.RecentlyUsedMapSearch, Create<MapSearchModel>(term));
                    break;
                case SearchType.TackleGearSearch:
                    // Tackle gear history passes true, so the earlier copy is found by term or by
                    // result Id instead of by Equals.
                    _preferences.RecentlyUsedTackleGearSearch = Add(_preferences.RecentlyUsedTackleGearSearch, Create<GearSummary>(term), true);
                    break;
            }
        }

        public void Add<TModel>(SearchType type, TModel model) where TModel : class
        {
            switch (type)
            {
                case SearchType.MapSearch:
                    _preferences.RecentlyUsedMapSearch = Add(_preferences.RecentlyUsedMapSearch, Create<MapSearchModel>(model as MapSearchModel));
                    break;
                case SearchType.TackleGearSearch:
                    _preferences.RecentlyUsedTackleGearSearch = Add(_preferences.RecentlyUsedTackleGearSearch, Create<GearSummary>(model as GearSummary), true);
                    break;
            }
        }

        /// <summary>
        /// TModel must match the list's model type, e.g. GearSummary for TackleGearSearch, or the
        /// private Get throws InvalidCastException. Unknown search types return null.
        /// </summary>
        public IList<RecentlyUsedSearch<TModel>> Get<TModel>(SearchType type, int max = MAX_LENGTH)
            where TModel:class
        {
            switch (type)
            {
                case SearchType.MapSearch:
                    return Get<TModel>(_preferences.RecentlyUsedMapSearch, max);

                case SearchType.TackleGearSearch:
                    return Get<TModel>(_preferences.RecentlyUsedTackleGearSearch, max);
            }
            return null;
        }

        public void Remove<TModel>(SearchType type, RecentlyUsedSearch<TModel> item)
            where TModel : class
        {
            switch (type)
            {
                case SearchType.MapSearch:
                    _preferences.RecentlyUsedMapSearch = Remove(_preferences.RecentlyUsedMapSearch, item as RecentlyUsedSearch<MapSearchModel>);
                    break;
                case SearchType.TackleGearSearch:
                    _preferences.RecentlyUsedTackleGearSearch = Remove(_preferences.RecentlyUsedTackleGearSearch, item as RecentlyUsedSearch<GearSummary>, true);
                    break;
            }
        }

        /// <summary>
        /// Removes an earlier copy, inserts the item first and returns a new list of at most 30, so
        /// the oldest entries fall off. For example, 30 entries plus a new term gives 31, which is
        /// cut back to 30.
        /// </summary>
        IList<RecentlyUsedSearch<TModel>> Add<TModel>(IList<RecentlyUsedSearch<TModel>> list, RecentlyUsedSearch<TModel> item, bool lookForItFirstBeforeRemove = false)
            where TModel : class
        {
            Remove(list, item, lookForItFirstBeforeRemove);

            list.Insert(0, item);

            return list.Take(MAX_LENGTH).ToList();
        }

        IList<RecentlyUsedSearch<TModel>> Get<TModel>(object items, int max)
            where TModel : class
        {
            // If the stored value has another element type, the as cast gives null and the check
            // below throws with TModel's name.
            var list = items as IReadOnlyList<RecentlyUsedSearch<TModel>>;
            if (!(items is IReadOnlyList<RecentlyUsedSearch<TModel>>) && items != null)
                throw new InvalidCastException("Recently used search items is missconfigured for " + typeof(TModel).Name);
            return list.Take(max).ToList();
        }

        IList<RecentlyUsedSearch<TModel>> Remove<TModel>(IList<RecentlyUsedSearch<TModel>> list, RecentlyUsedSearch<TModel> item, bool lookForItFirst = false)
            where TModel : class
        {
            var foundItem = item;
            // Term entries match by exact, case-sensitive term, and result entries match by Id. If
            // nothing matches, foundItem is null.
            if (lookForItFirst)
                foundItem = list.FirstOrDefault(l => (l.Type == RecentType.SearchTerm && item.Type == RecentType.SearchTerm && l.SearchTerm == item.SearchTerm) ||
                                    (l.Type == RecentType.Result && item.Type == RecentType.Result && HaveResultsSameId(l, item)));
            list.Remove(foundItem);
            return list;
        }

        /// <summary>
        /// Compares Ids only for the two known result types. Any other TModel is never treated as
        /// the same.
        /// </summary>
        bool HaveResultsSameId<TModel>(RecentlyUsedSearch<TModel> a, RecentlyUsedSearch<TModel> b)
            where TModel:class
        {
            if(typeof(TModel) == typeof(MapSearchModel))
            {
                return ((a.Result as MapSearchModel).Id == (b.Result as MapSearchModel).Id);
            }
            else if (typeof(TModel) == typeof(GearSummary))
            {
                return ((a.Result as GearSummary).Id == (b.Result as GearSummary).Id);
            }
            return false;
        }

        RecentlyUsedSearch<TModel> Create<TModel>(string searchTerm)
            where TModel : class
        {
            return new RecentlyUsedSearch<TModel>
            { 
                SearchTerm = searchTerm,
                Type = RecentType.SearchTerm
            };
        }

        RecentlyUsedSearch<TModel> Create<TModel>(TModel result)
            where TModel : class
        {
            return new RecentlyUsedSearch<TModel>
            {
                Result = result,
                Type = RecentType.Result
            };
        }
    }
}
