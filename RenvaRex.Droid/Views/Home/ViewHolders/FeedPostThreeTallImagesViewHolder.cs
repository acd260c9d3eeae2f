/*
 * Feed row for a post with three tall images. All binding comes from the images base view holder.
 */
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Home.ViewHolders
{
    public class FeedPostThreeTallImagesViewHolder : FeedPostWithImagesViewHolder
    {
        public FeedPostThreeTallImagesViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }
    }
}
