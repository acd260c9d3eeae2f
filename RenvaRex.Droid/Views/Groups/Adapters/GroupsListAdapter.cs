/*
 * Builds rows for the groups list on top of the base adapter's request-more behaviour; each view
 * holder gets its own MvxAndroidBindingContext, which shares the adapter's layout inflater holder,
 * and its row is inflated with that same context.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Droid.Lists.Adapters;
using RenvaRex.Droid.Views.Groups.ViewHolders;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Groups.Adapters
{
    public class GroupsListAdapter : RequestMoreListAdapter
    {
        public GroupsListAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // A fresh context per holder keeps each row's bindings apart from every other row's.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);

            return new GroupListItemViewHolder(
                InflateViewForHolder(parent, viewType, itemBindingContext),
                itemBindingContext);
        }
    }
}
