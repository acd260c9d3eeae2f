/*
 * Fish species list adapter that puts an extra header row, holding the post's images, above the
 * base list. Position 0 is the header, and every later position maps to the base position minus
 * one for counts, ids, items and change notifications. The template selector gives the header item
 * a special view type that leads to the header layout. The adapter creates its own view holder for
 * that layout.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Droid.Controls.FAList.Adapters;
using RenvaRex.Droid.Controls.FAList.Utils;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.ViewModels.FAList;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace RenvaRex.Droid.Views.Post.Adapters
{
    public class PostFishSpeciesSelectorAdapter : FAListAdapter
    {
        public const int TABLE_HEADER = -2;

        public IReadOnlyList<Media> Images { get; set; }

        public PostFishSpeciesSelectorAdapter(IMvxAndroidBindingContext bindingContext, FAListItemViewHolderStyle style = null)
            : base(bindingContext, style)
        { }

        /// <summary>
        /// One more than the base count for the header, so even with no species the header row is
        /// shown.
        /// </summary>
        public override int ItemCount => base.ItemCount + 1;

        public override long GetItemId(int position)
        {
            // A fixed id keeps the header's id the same across calls; species ids come from the
            // base position minus one.
            if (position == 0)
                return PostFishSpeciesSelectorHeaderItem.HASH;

            return base.GetItemId(position - 1);
        }

        public override object GetItem(int viewPosition)
        {
            if (viewPosition == 0)
            {
                // A new header item is built on each call, carrying whatever Images holds at that
                // moment.
                return new PostFishSpeciesSelectorHeaderItem
                {
                    Images = Images
                };
            }

            return base.GetItem(viewPosition - 1);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == Resource.Layout.fragment_post_fish_species_selector_header)
            {
                var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
                var itemView = InflateViewForHolder(parent, viewType, bindingContext);
                return new PostFishSpeciesSelectorHeaderViewHolder(itemView, bindingContext);
            }

            return base.OnCreateViewHolder(parent, viewType);
        }

        protected override void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsSourceCollectionChanged(sender, e);
        }

        /// <summary>
        /// Indices from the collection event are shifted one past the header, e.g. three species
        /// added at index 0 become an insert of positions 1 to 3.
        /// </summary>
        public override void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
        {
            try
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        {
                            NotifyItemRangeInserted(e.NewStartingIndex + 1, e.NewItems.Count);
                            break;
                        }
                    case NotifyCollectionChangedAction.Replace:
                        {
                            NotifyItemRangeChanged(e.NewStartingIndex + 1, e.NewItems.Count);
                            break;
                        }
                    case NotifyCollectionChangedAction.Remove:
                        {
                            NotifyItemRangeRemoved(e.OldStartingIndex + 1, e.OldItems.Count);
                            break;
                        }
                    // Move, Reset and any other action fall back to the base handling.
                    default:
                        {
                            base.NotifyDataSetChanged(e);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Errors while notifying are logged and not rethrown.
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
    }

    /// <summary>
    /// Data object for the header row; its hash code is the same fixed constant that GetItemId
    /// returns for position 0.
    /// </summary>
    public class PostFishSpeciesSelectorHeaderItem: IFAItem
    {
        public const int HASH = 120942412;

        public IReadOnlyList<Media> Images { get; set; }

        public override int GetHashCode()
        {
            return HASH;
        }
    }

    /// <summary>
    /// Maps the header item to TABLE_HEADER and TABLE_HEADER to the header layout, leaving other
    /// items and view types to the base selector.
    /// </summary>
    public class PostFishSpeciesSelectorTemplateSelector : FAListTemplateSelector
    {
        public override int GetItemLayoutId(int fromViewType)
        {
            if (fromViewType == PostFishSpeciesSelectorAdapter.TABLE_HEADER)
            {
                return Resource.Layout.fragment_post_fish_species_selector_header;
            }

            return base.GetItemLayoutId(fromViewType);
        }

        protected override int SelectItemViewType(IFAItem forItemObject)
        {
            if (forItemObject is PostFishSpeciesSelectorHeaderItem)
            {
                return PostFishSpeciesSelectorAdapter.TABLE_HEADER;
            }

            return base.SelectItemViewType(forItemObject);
        }
    }

    public class PostFishSpeciesSelectorHeaderViewHolder : MvxRecyclerViewHolder
    {
        public PostFishSpeciesSelectorHeaderViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }
    }
}
