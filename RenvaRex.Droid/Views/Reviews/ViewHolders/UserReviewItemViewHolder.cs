/*
 * Declares a recycler row holder for user review items that only forwards its view and binding
 * context to MvvmCross's base holder.
 */
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;

namespace RenvaRex.Droid.Views.Reviews.ViewHolders
{
	public class UserReviewItemViewHolder : MvxRecyclerViewHolder
	{
		public UserReviewItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
		}
	}
}
