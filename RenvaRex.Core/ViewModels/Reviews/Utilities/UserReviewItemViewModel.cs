/*
 * Holds the bindable display state of one user review in a list. This covers the author's
 * identity, text, stars, relative age, vote counts with their visibility flags, and ownership. It
 * also carries the commands for voting, opening the menu and opening the author profile.
 * ReviewViewModelBuilder fills every field from a Review and keeps that Review in SourceItem.
 * CanShowMenu is computed from the Text and IsOwnReview values. For that reason, the setters of
 * those two properties also raise a change for CanShowMenu.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.Text;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Reviews.Utilities
{
    public class UserReviewItemViewModel : BaseNotifyPropertyChanged, IListItem
    {
        private string _votedUsefulCount;
        private string _votedNotUsefulCount;
        private string _text;
        private int _rating;
        private string _ago;
        private bool _isEdited;
        private bool? _isUseful;
        private bool _showUsefulCount;
        private bool _showNotUsefulCount;
        private bool _isOwnReview;

        public string? Id { get; set; }

        public string? Text
        {
            get => _text;
            set
            {
                SetProperty(ref _text, value);
                // Raised after every assignment, so bindings re-evaluate the menu visibility
                // whenever the text changes.
                RaisePropertyChanged(() => CanShowMenu);
            }
        }

        public int Rating
        {
            get => _rating;
            set => SetProperty(ref _rating, value);
        }

        public string Ago
        {
            get => _ago;
            set => SetProperty(ref _ago, value);
        }

        public bool IsEdited
        {
            get => _isEdited;
            set => SetProperty(ref _isEdited, value);
        }

        public bool IsOwnReview
        {
            get => _isOwnReview;
            set
            {
                SetProperty(ref _isOwnReview, value);
                RaisePropertyChanged(() => CanShowMenu);
            }
        }

        /// <summary>
        /// UserFullName, UserPhoto and UserName are plain properties that raise no change
        /// notification. A bound view only sees their values from the time it binds.
        /// </summary>
        public AttributedText? UserFullName { get; set; }

        public Media? UserPhoto { get; set; }

        public string? UserName { get; set; }

        public bool? IsUseful
        {
            get => _isUseful;
            set => SetProperty(ref _isUseful, value);
        }

        public string? VotedUsefulCount
        {
            get => _votedUsefulCount;
            set => SetProperty(ref _votedUsefulCount, value);
        }

        public string? VotedNotUsefulCount
        {
            get => _votedNotUsefulCount;
            set => SetProperty(ref _votedNotUsefulCount, value);
        }

        public bool ShowUsefulCount
        {
            get => _showUsefulCount;
            set => SetProperty(ref _showUsefulCount, value);
        }

        public bool ShowNotUsefulCount
        {
            get => _showNotUsefulCount;
            set => SetProperty(ref _showNotUsefulCount, value);
        }

        /// <summary>
        /// The menu is offered for the user's own review, or for any review with non-empty text.
        /// For example, another user's review that has stars but no text shows no menu.
        /// </summary>
        public bool CanShowMenu => IsOwnReview || !string.IsNullOrEmpty(Text);

        public IMvxCommand? VoteUsefulCommand { get; set; }

        public IMvxCommand? VoteNotUsefulCommand { get; set; }

        public IMvxCommand? ShowMenuCommand { get; set; }

        public IMvxCommand? ShowAnglerProfileCommand { get; set; }

        /// <summary>
        /// The Review this item was last built from, kept so commands and callers can reach the
        /// full model.
        /// </summary>
        public Review? SourceItem { get; set; }
    }
}
