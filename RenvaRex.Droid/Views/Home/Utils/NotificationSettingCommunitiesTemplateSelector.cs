/*
 * Adds one extra row kind to the list template selection: global community notification setting
 * items get a private view type, which in turn maps to their own layout.
 */
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Activity;
using RenvaRex.Droid.Controls.FAList.Utils;

namespace RenvaRex.Droid.Views.Home.Utils
{
    public class NotificationSettingCommunitiesTemplateSelector : FAListTemplateSelector
    {
        private const int NOTIFICATION_SETTING_GLOBAL_COMMUNITY_ITEM_VIEW_TYPE = 100000;

        protected override int SelectItemViewType(IFAItem forItemObject)
        {
            if (forItemObject is NotificationSettingGlobalCommunityItemViewModel)
                return NOTIFICATION_SETTING_GLOBAL_COMMUNITY_ITEM_VIEW_TYPE;

            return base.SelectItemViewType(forItemObject);
        }

        public override int GetItemLayoutId(int fromViewType)
        {
            // Any other view type, including those chosen by the base selector, keeps the base
            // layout mapping.
            if (fromViewType == NOTIFICATION_SETTING_GLOBAL_COMMUNITY_ITEM_VIEW_TYPE)
                return Resource.Layout.view_notification_setting_global_community_item;

            return base.GetItemLayoutId(fromViewType);
        }
    }
}
