/*
 * Maps each list item to an FAListViewType by its class and, for data items, by their Components.
 * It then maps each view type to a layout resource, and FAListAdapter uses that layout id as the
 * RecyclerView view type.
 */
using System.Linq;
using RenvaRex.Core.ViewModels.FAList;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace RenvaRex.Droid.Controls.FAList.Utils
{
    /// <summary>
    /// Picks the FAListViewType of each row and the layout of each type. Every entity type shares
    /// the entity row layout, whose view holder shows the parts the item lists.
    /// </summary>
    public class FAListTemplateSelector : MvxTemplateSelector<IFAItem>
    {
        /// <summary>
        /// Every type not listed here falls through to control_fa_list_item, including each Entity
        /// type. Entity rows therefore differ in view type number but not in layout.
        /// </summary>
        public override int GetItemLayoutId(int fromViewType)
        {
            switch ((FAListViewType)fromViewType)
            {
                case FAListViewType.Header:
                    return Resource.Layout.control_fa_list_header;
                case FAListViewType.Placeholder:
                    return Resource.Layout.control_fa_list_placeholder;
                case FAListViewType.Message:
                    return Resource.Layout.control_fa_list_message;
                case FAListViewType.Command:
                    return Resource.Layout.control_fa_list_command;
                case FAListViewType.Footer:
                    return Resource.Layout.control_fa_list_footer;
                case FAListViewType.Ad:
                    return Resource.Layout.control_fa_list_ad;
                default:
                    return Resource.Layout.control_fa_list_item;
            }
        }

        /// <summary>
        /// Any IFAItem that matches none of the listed classes is treated as a plain entity row,
        /// EntityDefault.
        /// </summary>
        protected override int SelectItemViewType(IFAItem forItemObject)
        {
            switch (forItemObject)
            {
                case FAListHeaderItem _:
                    return (int)FAListViewType.Header;
                case FAListPlaceholderItem _:
                    return (int)FAListViewType.Placeholder;
                case FAListMessageItem _:
                    return (int)FAListViewType.Message;
                case FAListCommandItem _:
                    return (int)FAListViewType.Command;
                case FAListFooterItem _:
                    return (int)FAListViewType.Footer;
                case FAListAdItem _:
                    return (int)FAListViewType.Ad;
                case FAListDataItem dataItem:
                    return (int)GetEntityViewType(dataItem);
                default:
                    return (int)FAListViewType.EntityDefault;
            }
        }

        private static FAListViewType GetEntityViewType(FAListDataItem item)
        {
            // Null Components count as an empty list, which gives EntityDefault.
            var components = item.Components ?? Enumerable.Empty<FAListItemComponent>().ToList();
            // The checks run in priority order, and the first component found decides the type.
            // For example, Components {Menu, Action} gives EntityWithAction, and any list
            // containing MultiselectCheckbox gives the checkbox type.
            if (components.Contains(FAListItemComponent.MultiselectCheckbox))
                return FAListViewType.EntityWithMultiselectCheckbox;
            if (components.Contains(FAListItemComponent.Action))
                return FAListViewType.EntityWithAction;
            if (components.Contains(FAListItemComponent.Menu))
                return FAListViewType.EntityWithMenu;
            if (components.Contains(FAListItemComponent.SecondaryImage))
                return FAListViewType.EntityWithSecondarymage;
            if (components.Contains(FAListItemComponent.InformationIcon))
                return FAListViewType.EntityWithInfo;
            return FAListViewType.EntityDefault;
        }
    }
}
