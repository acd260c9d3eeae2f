/*
 * Plain data holder for one community row in the notification settings list, carrying its id,
 * photo, attributed name, subtitle and entity type to satisfy ICommunityListItem.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Communities;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels.Home.Activity.Items
{
    public class NotificationSettingsCommunityListItem : ICommunityListItem
    {
        public string Id { get; set; }
        public Media Photo { get; set; }
        public AttributedText Name { get; set; }
        public string Subtitle { get; set; }
        public EntityType CommunityType { get; set; }
    }
}
