/*
 * Holds one review's display data for binding: text, rating, age text, edited flag, author
 * details, usefulness vote and vote counts, with commands supplied by the owner. Each vote-count
 * setter also raises the matching Show...Count property, so a view can hide a zero count. The
 * indexer returns localised strings by resource key.
 */
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Reviews.Utilities
{
    public class ReviewItemViewModel : MvxNotifyPropertyChanged
    {
        private int _votedUsefulCount;
        private int _votedNotUsefulCount;
        private string _text;
        private int _rating;
        private string _ago;
        private bool _isEdited;
        /// <summary>
        /// Nullable, so besides true or false the review can carry no usefulness value at all.
        /// </summary>
        private bool? _isUseful;
        
        public string Id { get; set; }
        public string Text
        {
            get => _text; set => SetProperty(ref _text, value);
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
        public bool IsOwnReview { get; set; }
        public string UserFullName { get; set; }
        public Media UserPhoto { get; set; }
        public string UserName { get; set; }
        
        public bool? IsUseful
        {
            get => _isUseful;
            set => SetProperty(ref _isUseful, value);
        }
        
        public int VotedUsefulCount
        {
            get => _votedUsefulCount;
            set
            {
                // ShowUsefulCount is computed, so its change is raised by hand, even when the
                // count did not change.
                SetProperty(ref _votedUsefulCount, value);
                RaisePropertyChanged(() => ShowUsefulCount);
            }
        }
        
        public int VotedNotUsefulCount
        {
            get => _votedNotUsefulCount;
            set
            {
                // Raised by hand for the same reason as ShowUsefulCount.
                SetProperty(ref _votedNotUsefulCount, value);
                RaisePropertyChanged(() => ShowNotUsefulCount);
            }
        }

        /// <summary>
        /// For example, a count of 0 gives false and a count of 3 gives true.
        /// </summary>
        public bool ShowUsefulCount => VotedUsefulCount > 0;
        
        public bool ShowNotUsefulCount => VotedNotUsefulCount > 0;
        public IMvxCommand VoteUsefulCommand { get; set; }
        public IMvxCommand VoteNotUsefulCommand { get; set; }
        
        public IMvxCommand ShowMenuCommand { get; set; }

        public IMvxCommand ShowAnglerProfileCommand { get; set; }
        
        /// <summary>
        /// Looks up a string resource for the current UI culture; a key with no resource gives
        /// null.
        /// </summary>
        public string this[string key] => Resources.Strings.ResourceManager.GetString(key);
    }
}
