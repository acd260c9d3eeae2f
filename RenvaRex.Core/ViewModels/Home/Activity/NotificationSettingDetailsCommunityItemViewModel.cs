/*
 * Plain data holder for one community notification setting row: a community-specific flag, its
 * display title, and whether email and push are allowed. Its auto-properties raise no change
 * notification when set.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Posts.Community;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Services;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    public class NotificationSettingDetailsCommunityItemViewModel : BaseNotifyPropertyChanged
    {
        public NotificationSettingsCommunityModelFlag NotificationSettingFlag { get; set; }
        public string Title { get; set; }
        public bool AllowEmail { get; set; }        
        public bool AllowPush { get; set; }        
    }
}
