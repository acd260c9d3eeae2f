using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;

namespace RenvaRex.Droid.Views.Groups.ViewHolders
{
    /// <summary>
    /// Row of a group list; its views are bound through the binding context passed in by the
    /// adapter.
    /// </summary>
    public class GroupListItemViewHolder : MvxRecyclerViewHolder
    {
        public GroupListItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }
    }
}
