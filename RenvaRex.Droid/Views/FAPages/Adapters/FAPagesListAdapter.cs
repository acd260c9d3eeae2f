/*
 * A RecyclerView adapter for page items: each new row gets its own Android binding context and an
 * FAPageItemViewHolder, and, when a positive RightImageResource is set, that drawable on the
 * holder's right image.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Droid.Lists.Adapters;
using RenvaRex.Droid.Views.FAPages.ViewHolders;
using RenvaRex.Droid.Views.Groups.ViewHolders;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace RenvaRex.Droid.Views.FAPages.Adapters
{
    public class FAPagesListAdapter : RequestMoreListAdapter
    {
        /// <summary>
        /// Drawable resource id for the right-hand image; zero or a negative value keeps the
        /// layout's own image. Set it before rows are created, since only OnCreateViewHolder reads
        /// it.
        /// </summary>
        public int RightImageResource { get; set; }
        public FAPagesListAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, this.BindingContext.LayoutInflaterHolder, null);
            var vh = new FAPageItemViewHolder(this.InflateViewForHolder(parent, viewType, bindingContext), bindingContext);
            if (RightImageResource > 0)
            {
                vh.RightImage.SetImageResource(RightImageResource);
            }
            return vh;
        }
    }
}
