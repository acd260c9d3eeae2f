/*
 * Declares a recycler row holder that adds nothing to MvvmCross's base holder, leaving all binding
 * to the base class.
 */
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;

namespace RenvaRex.Droid.Views.Reviews.Adapters
{
	public class ReviewsSummaryViewHolder : MvxRecyclerViewHolder
	{
		public ReviewsSummaryViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
		}
	}
}
