/*
 * List and feed item carrying a titled message with an image name and a single action, given as
 * button text plus the command it runs.
 */
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Common;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedMessageItem : MvxNotifyPropertyChanged, IFAItem, IFeedItem
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string ImageName { get; set; }

        public string ActionText { get; set; }

        /// <summary>
        /// These auto-properties raise no change notification, so later changes are not announced
        /// to bindings.
        /// </summary>
        public IMvxCommand ActionCommand { get; set; }
    }
}
