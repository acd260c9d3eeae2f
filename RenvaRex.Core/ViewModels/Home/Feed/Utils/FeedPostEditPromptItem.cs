/*
 * Feed item for editing an existing post, found by PostId. It carries a title, four text lines,
 * media and an action title, plus values that place it on a page and tag it for tracking.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Common;
using MvvmCross.ViewModels;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedPostEditPromptItem : MvxNotifyPropertyChanged, IFeedItem
    {
        public string Id { get; set; }

        public string PostId { get; set; }

        public string Title { get; set; }

        public string FirstLineText { get; set; }

        public string SecondLineText { get; set; }

        public string ThirdLineText { get; set; }

        public string FourthLineText { get; set; }

        public IEnumerable<Media> Media { get; set; }

        /// <summary>
        /// Fixed at PostEditPrompt whatever the other properties hold.
        /// </summary>
        public EntityType Type => EntityType.PostEditPrompt;

        public CatchProperties FeedPostEditPromptType { get; set; }

        public string ActionTitle { get; set; }

        public string ResponseId { get; set; }
        /// <summary>
        /// ResponseId, PositionInPage, Page and EventTrackingDataType raise no change notification;
        /// callers assign them.
        /// </summary>
        public int PositionInPage { get; set; }
        public int Page { get; set; }
        public string EventTrackingDataType { get; set; }
    }
}
