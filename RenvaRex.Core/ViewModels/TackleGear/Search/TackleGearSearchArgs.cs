/*
 * Search filters for tackle gear, extending the shared search arguments with category ids and a
 * manufacturer. The derived properties decide whether category tags are shown for the current
 * filter.
 */
using RenvaRex.Core.ViewModels.Components;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.ViewModels.TackleGear.Search
{
    public class TackleGearSearchArgs : SearchArgs
    {
        public IList<int> CategoryIds { get; set; } = new List<int>();
        public bool ShowSearchCategoriesTagsEvenIfFilteredByOneOfThem { get; set; }
        public string ManufacturerName { get; set; }
        public string ManufacturerId { get; set; }

        public int? GetFirstCategoryOrNullIfEmpty()
        {
            return CategoryIds.Any()
                ? CategoryIds[0]
                : null;
        }

        public bool HasOneCategory => CategoryIds.Count == 1;

        /// <summary>
        /// Tags are hidden only when exactly one category is filtered and the override flag is
        /// false: [5] gives false, while [] or [1, 2] give true.
        /// </summary>
        public bool ShouldShowCategoriesTags => ShowSearchCategoriesTagsEvenIfFilteredByOneOfThem || !HasOneCategory;
    }
}
