/*
 * One bindable recommendation card inside a FeedRecommendationsListItem, holding an image, cover,
 * title, subtitle, reason, staff-pick flag and action state, each raising change notification. Its
 * entity type comes from the parent list. Equality and hashing use only Id, so collections treat
 * cards with the same Id as the same card.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.ViewModels.FAList;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedRecommendationItem : MvxNotifyPropertyChanged
    {
        private bool _isActionExecuted;
        private bool _displayImage;
        private string _actionText;
        private AttributedText _title;
        private string _subtitle;
        private string _reason;
        private bool _isStaffPick;
        private bool _displayActionButtonImage;

        public string Id { get; set; }

        /// <summary>
        /// Must be set before EntityType is read, since that getter dereferences it.
        /// </summary>
        public FeedRecommendationsListItem Parent { get; set; }

        private Media _image;

        public Media Image
        {
            get => _image;
            set => SetProperty(ref _image, value);
        }

        private Media _cover;

        public Media CoverImage
        {
            get => _cover;
            set => SetProperty(ref _cover, value);
        }

        public AttributedText Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Subtitle
        {
            get => _subtitle;
            set => SetProperty(ref _subtitle, value);
        }

        public string Reason
        {
            get => _reason;
            set => SetProperty(ref _reason, value);
        }

        public bool IsStaffPick
        {
            get => _isStaffPick;
            set => SetProperty(ref _isStaffPick, value);
        }

        public bool DisplayActionButtonImage
        {
            get => _displayActionButtonImage;
            set => SetProperty(ref _displayActionButtonImage, value);
        }

        /// <summary>
        /// Shared by every card of one list; a change to Parent.EntityType shows up here without
        /// any change notification from this card.
        /// </summary>
        public EntityType EntityType => Parent.EntityType;

        public bool DisplayImage
        {
            get => _displayImage;
            set => SetProperty(ref _displayImage, value);
        }

        public bool IsActionExecuted
        {
            get => _isActionExecuted;
            set => SetProperty(ref _isActionExecuted, value);
        }

        public string ActionText
        {
            get => _actionText;
            set => SetProperty(ref _actionText, value);
        }

        /// <summary>
        /// A null Id hashes to 0, consistent with Equals treating two cards with null Id as equal.
        /// </summary>
        public override int GetHashCode()
        {
            return Id?.GetHashCode() ?? 0;
        }

        public override bool Equals(object obj)
        {
            // The as cast also accepts subclasses, so a FeedRecommendationMoreItem with the same
            // Id equals a plain card.
            return (obj as FeedRecommendationItem)?.Id == Id;
        }
    }
}
