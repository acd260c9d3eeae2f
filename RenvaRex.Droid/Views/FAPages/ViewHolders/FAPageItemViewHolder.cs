using Android.Views;
using Android.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.FAPages.ViewHolders
{
    /// <summary>
    /// Row of a page list, with the image at its right end that the adapter can set.
    /// </summary>
    public class FAPageItemViewHolder : MvxRecyclerViewHolder
    {
        public FAPageItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            RightImage = itemView.FindViewById<ImageView>(Resource.Id.right_image);
        }

        public ImageView RightImage { get; }
    }
}
