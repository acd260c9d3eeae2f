using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;

namespace RenvaRex.Droid.Views.Reviews.ViewHolders
{
    /// <summary>
    /// Row of an entity's review list; its views are bound through the binding context passed in by
    /// the adapter.
    /// </summary>
    public class ActionEntityReviewViewHolder : MvxRecyclerViewHolder
    {
        public ActionEntityReviewViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }
    }
}
