using System;
using System.Windows.Input;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Controls.FAList.ViewHolders;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Controls.FAList.Adapters
{
    /// <summary>
    /// The adapter of the FA lists. A row's view type is the layout its template selector picks,
    /// so the entity rows share one recycled pool; entity rows get an FADefaultEntityItemViewHolder
    /// styled by the adapter's style, the other rows an FASimpleItemViewHolder.
    /// </summary>
    public class FAListAdapter : MvxRecyclerAdapter
    {
        private readonly FAListItemViewHolderStyle _style;

        /// <summary>
        /// The list this adapter was made for, when it was given one.
        /// </summary>
        protected RecyclerView RecyclerView { get; }

        /// <summary>
        /// Run by OnRequestMoreData when the list nears its end.
        /// </summary>
        public ICommand RequestMoreDataCommand { get; set; }

        public FAListAdapter(IMvxAndroidBindingContext bindingContext, FAListItemViewHolderStyle style = null)
            : base(bindingContext)
        {
            _style = style ?? new FAListItemViewHolderStyle();
            ItemTemplateSelector = new FAListTemplateSelector();
        }

        public FAListAdapter(RecyclerView recyclerView, IMvxAndroidBindingContext bindingContext, FAListItemViewHolderStyle style = null)
            : this(bindingContext, style)
        {
            RecyclerView = recyclerView;
        }

        public void OnRequestMoreData()
        {
            if (RequestMoreDataCommand?.CanExecute(null) == true)
            {
                RequestMoreDataCommand.Execute(null);
            }
        }

        public override int GetItemViewType(int position)
            => ItemTemplateSelector.GetItemLayoutId(ItemTemplateSelector.GetItemViewType(GetItem(position)));

        /// <summary>
        /// The view type is already the layout to inflate.
        /// </summary>
        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
            => bindingContext.BindingInflate(viewType, parent, false);

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            var itemView = InflateViewForHolder(parent, viewType, bindingContext);
            MvxRecyclerViewHolder holder = viewType == Resource.Layout.control_fa_list_item
                ? new FADefaultEntityItemViewHolder(itemView, bindingContext, _style)
                : new FASimpleItemViewHolder(itemView, bindingContext);

            if (viewType == Resource.Layout.control_fa_list_ad && _style.AdItemHeight.HasValue)
            {
                itemView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, _style.AdItemHeight.Value.Dp2Pixel());
            }

            holder.Click = ItemClick;
            holder.LongClick = ItemLongClick;
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var item = GetItem(position);
            switch (holder)
            {
                case FADefaultEntityItemViewHolder entityHolder:
                    entityHolder.Bind(item as FAListDataItem);
                    break;
                case FASimpleItemViewHolder simpleHolder:
                    simpleHolder.Bind(item as IFAItem);
                    break;
            }
        }
    }
}
