/*
 * View holder for an external ad placeholder row in the feed. It adds nothing to the MvvmCross
 * recycler view holder it extends.
 */
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Home.ViewHolders
{
    public class FeedExternalAdPlaceholderViewHolder : MvxRecyclerViewHolder
    {
        public FeedExternalAdPlaceholderViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }
    }
}
