using RenvaRex.Core.Utilities;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.MyProfile
{
    /// <summary>
    /// Item that exists in a list displaying all an angler's connected social media accounts
    /// </summary>
    public class SocialItemViewModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// The type of social media account
        /// </summary>
        public RegisterType Provider { get; set; }

        /// <summary>
        /// A friendly string to describe to the user the social account
        /// </summary>
        public string? Description { get; set; }

        /// <summary>
        /// The URL to the angler's social network icon
        /// </summary>
        public string? ImageUrl { get; set; }

        /// <summary>
        /// Determines if the social network item is connected. True-Connected False-Not Connected
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// Property allows developers to identify UI objects and verify their properties programmatically
        /// </summary>
        public string AutomationId { get; set; }
    }
}
