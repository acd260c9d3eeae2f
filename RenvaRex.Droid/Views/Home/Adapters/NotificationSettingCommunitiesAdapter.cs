/*
 * List adapter that gives the global community notification setting row its own plain view holder
 * and leaves every other view type to the base adapter.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Droid.Controls.FAList.Adapters;
using RenvaRex.Droid.Controls.FAList.Utils;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace RenvaRex.Droid.Views.Home.Adapters
{
    public class NotificationSettingCommunitiesAdapter : FAListAdapter
    {
        public NotificationSettingCommunitiesAdapter(IMvxAndroidBindingContext bindingContext, FAListItemViewHolderStyle style = null)
            : base(bindingContext, style)
        { }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Matches the layout that NotificationSettingCommunitiesTemplateSelector maps its
            // custom view type to.
            if (viewType == Resource.Layout.view_notification_setting_global_community_item)
            {
                // Each such row gets a fresh binding context on the parent's context, sharing the
                // adapter's inflater holder.
                var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
                var itemView = InflateViewForHolder(parent, viewType, bindingContext);
                return new MvxRecyclerViewHolder(itemView, bindingContext);
            }

            return base.OnCreateViewHolder(parent, viewType);
        }
    }
}
