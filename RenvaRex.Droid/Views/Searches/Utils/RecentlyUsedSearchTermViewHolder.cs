/*
 * Declares a recycler row holder for recently used search terms that also implements
 * IDividedViewHolder, meeting that interface without adding members.
 */
using RenvaRex.Droid.Controls.FAList.Utils;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;

namespace RenvaRex.Droid.Views.Searches.Utils
{
	public class RecentlyUsedSearchTermViewHolder : MvxRecyclerViewHolder, IDividedViewHolder
	{
		public RecentlyUsedSearchTermViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
		{
		}
	}
}
