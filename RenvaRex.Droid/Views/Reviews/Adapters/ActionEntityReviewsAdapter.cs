/*
 * Supplies an MvvmCross recycler adapter whose rows are ActionEntityReviewViewHolder instances,
 * each made with its own binding context.
 */
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using RenvaRex.Droid.Views.Reviews.ViewHolders;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Views.Reviews.Adapters
{
	public class ActionEntityReviewsAdapter : MvxRecyclerAdapter
	{
		public ActionEntityReviewsAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
		{}

		#region Public methods

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// Each row gets a fresh binding context sharing the adapter's inflater holder; the
			// view and the holder must receive this same context to bind together.
			var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);    
			return new ActionEntityReviewViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext);
		}
		#endregion
    }
}
