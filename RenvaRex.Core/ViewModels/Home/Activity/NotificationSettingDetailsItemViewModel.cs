/*
 * Plain row for the general notification list, exposing a flag, a title and email and push
 * switches through INotificationSettingGeneralItemViewModel. The auto-properties keep their own
 * values and raise no change notification when set.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Posts.Community;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Services;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Core.ViewModels.Home.Activity.Utils;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    public class NotificationSettingDetailsItemViewModel : BaseNotifyPropertyChanged, INotificationSettingGeneralItemViewModel
    {
        public NotificationSettingFlag NotificationSettingFlag { get; set; }
        public string Title { get; set; }
        public bool AllowEmail { get; set; }        
        public bool AllowPush { get; set; }        
    }
}
