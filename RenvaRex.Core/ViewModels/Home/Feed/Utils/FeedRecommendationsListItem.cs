/*
 * Feed item grouping recommendation cards under one title and entity type; each card's EntityType
 * reads this value through its Parent. Replacing any property here raises no change notification.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Common;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedRecommendationsListItem : MvxNotifyPropertyChanged, IFAItem, IFeedItem
    {
        public string Id { get; set; }
        
        public AttributedText Title { get; set; }

        public FAObservableCollection<FeedRecommendationItem> Recommendations { get; set; }

        public EntityType EntityType { get; set; }
    }
}
