/*
 * Feed item for rating an entity. It carries the entity's name, photo, location data, any existing
 * review and a response id.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using static RenvaRex.Core.Models.Common.LocationInfo;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Common;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedReviewPromptItem : MvxNotifyPropertyChanged, IFeedItem
    {
        private float _rating;
        private bool _wasRated;

        public string Id { get; set; }
        public EntityType Type { get; set; }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string EntityName { get; set; }

        public Media Photo { get; set; }

        public Review Review { get; set; }

        public string ResponseId { get; set; }

        /// <summary>
        /// Only WasRated and Rating raise change notification, so a bound view follows changes to
        /// them; changes to the other properties are not announced.
        /// </summary>
        public bool WasRated
        {
            get => _wasRated;
            set => SetProperty(ref _wasRated, value);
        }

        /// <summary>
        /// Holds a float rating, with no range enforced here.
        /// </summary>
        public float Rating
        {
            get => _rating;
            set => SetProperty(ref _rating, value);
        }

        public CountryInfo Country { get; set; }
        public StateInfo State { get; set; }
        public AreaInfo Area { get; set; }
        public Coordinate Coordinates { get; set; }
    }
}
