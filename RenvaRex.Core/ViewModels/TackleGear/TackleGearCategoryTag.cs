using System;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Search;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    /// <summary>
    ///     Represents a tag in the tackle gear search tab that a user can
    ///     select to view tackle gear of a specific category
    /// </summary>
    public class TackleGearCategoryTag : MvxNotifyPropertyChanged, ISearchTag
    {
        private bool _selected;
        private string _name;

        /// <summary>
        /// Creates a new TackleGearCategoryTag to represent all categories
        /// </summary>
        public static TackleGearCategoryTag CreateAll()
        {
            return new TackleGearCategoryTag()
            {
                IsAll = true,
                Name = Resources.Strings.All
            };
        }

        /// <summary>
        /// Creates a new TackleGearCategoryTag to represent most recently added category
        /// </summary>
        public static TackleGearCategoryTag CreateMostRecent()
        {
            return new TackleGearCategoryTag() { IsMostRecent = true, Name = Resources.Strings.MostRecent };
        }

        /// <summary>
        /// Creates a new TackleGearCategoryTag to represent the setups for the current user
        /// </summary>
        public static TackleGearCategoryTag CreateSetups()
        {
            return new TackleGearCategoryTag() { IsSetups = true, Name = Resources.Strings.Setups };
        }

        private IdDescription<int> _category;

        /// <summary>
        ///     The category represented by the tag
        /// </summary>
        public IdDescription<int> Category
        {
            get
            {
                return _category;
            }
            set
            {
                SetProperty(ref _category, value);
                // Name is derived from Category, so a new Category must also notify Name or a
                // bound label keeps the old text.
                RaisePropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        ///     The name of the category
        /// </summary>
        public string Name
        {
            get
            {
                // A category's description takes precedence; the special tags have no Category and
                // fall back to the stored name, as does a category whose Description is null.
                if (Category != null && Category.Description != null)
                {
                    return Category.Description;
                }
                else
                {
                    return _name;
                }
            }
            private set
            {
                SetProperty(ref _name, value);
            }
        }

        /// <summary>
        ///     Boolean representing if this tag is selected by the user
        /// </summary>
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                SetProperty(ref _selected, value);
            }
        }

        /// <summary>
        /// Returns true if this tag is the all or most recent tag or the category id is the current
        /// category represented by this tag
        /// </summary>
        public bool HasSameCategory(int categoryId)
        {
            // The setups tag is not matched here, so it never matches a category id. A tag with no
            // Category matches nothing, since the null id never equals an int.
            return IsAll || IsMostRecent || Category?.Id == categoryId;
        }

        /// <summary>
        /// True if this is the all category
        /// </summary>
        public bool IsAll { get; private set; }

        /// <summary>
        /// True if this is the most recently added category
        /// </summary>
        public bool IsMostRecent { get; private set; }

        /// <summary>
        /// True if this is the user setups category
        /// </summary>
        public bool IsSetups { get; private set; }

        public override bool Equals(object obj)
        {
            var o = obj as TackleGearCategoryTag;
            bool b = o != null;
            if (b == false) { return false; };
            if (IsAll && o.IsAll) { return true; };
            if (IsMostRecent && o.IsMostRecent) { return true; };
            if (IsSetups && o.IsSetups) { return true; };
            // Category tags compare by Id alone, ignoring description and selection. Two tags with
            // no Category and no special flag are never equal.
            return Category is not null
                && o.Category is not null
                && Category.Id == o.Category.Id;
        }

        /// <summary>
        /// The hash depends on Category, so Category must not change while the tag sits in a hashed
        /// collection.
        /// </summary>
        public override int GetHashCode()
        {
            // Each special view has its own fixed hash, consistent with Equals.
            if (IsAll) { return -1.GetHashCode(); }
            if (IsSetups) { return -2.GetHashCode(); }
            if (IsMostRecent) { return -3.GetHashCode(); }
            return Category?.Id.GetHashCode() ?? 0;
        }
    }
}
