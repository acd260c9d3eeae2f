/*
 * Holds the bindable display state of one reviewable entity, meaning its id, entity type, header
 * texts, photo and rating status, along with commands to create or edit a review.
 * ReviewViewModelBuilder fills it from a post entity. The builder also wires the commands from
 * delegates the caller supplies.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;

namespace RenvaRex.Core.ViewModels.Reviews.Utilities
{
    public class ActionEntityReviewItemViewModel : BaseNotifyPropertyChanged
    {
        public string? _pretitle;
        public string? _title;
        public string? _subtitle;
        public Media? _photo;
        public bool _wasRated;
        public int _rating;

        public string? Id { get; set; }

        public EntityType Type { get; set; }

        public Review? Review { get; set; }

        public string? Pretitle
        {
            get => _pretitle;
            set => SetProperty(ref _pretitle, value);
        }

        public string? Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string? Subtitle
        {
            get => _subtitle;
            set => SetProperty(ref _subtitle, value);
        }

        public Media? Photo
        {
            get => _photo;
            set => SetProperty(ref _photo, value);
        }

        public bool WasRated
        {
            get => _wasRated;
            set => SetProperty(ref _wasRated, value);
        }

        public int Rating
        {
            get => _rating;
            set => SetProperty(ref _rating, value);
        }

        /// <summary>
        /// Receives the chosen star rating and the review text as one tuple. The builder assigns it
        /// only when a create delegate is given, so it can stay null.
        /// </summary>
        public IMvxAsyncCommand<(int Rating, string Text)>? CreateReviewCommand { get; set; }

        /// <summary>
        /// Receives a string argument. Like the create command, it is set only when an edit
        /// delegate is passed to the builder.
        /// </summary>
        public IMvxAsyncCommand<string>? EditReviewCommand { get; set; }
    }
}
