/*
 * Binds the "only reviews with text" toggle and the command that applies the filter. The review
 * builder sets both through its Update.
 */
using RenvaRex.Core.Lists.Items.Common;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Reviews.Utilities
{
    public class ReviewsFilterViewModel : MvxNotifyPropertyChanged, IListItem
    {
        private bool _showOnlyWithText;

        public bool ShowOnlyWithText
        {
            get => _showOnlyWithText;
            set => SetProperty(ref _showOnlyWithText, value);
        }

        public IMvxAsyncCommand<bool>? FilterReviewsCommand { get; set; }
    }
}
