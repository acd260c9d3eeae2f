/*
 * Feed row for a post with two images. All binding comes from the images base view holder.
 */
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Home.ViewHolders
{
    public class FeedPostTwoImagesViewHolder : FeedPostWithImagesViewHolder
    {
        public FeedPostTwoImagesViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }
    }
}
