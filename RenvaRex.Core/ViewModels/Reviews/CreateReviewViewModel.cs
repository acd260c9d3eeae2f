/*
 * Drives a screen where the user writes a new star-rated review of an entity, or edits an existing
 * one, and posts it. The parameterless Prepare builds the length-validated ReviewText.
 * Prepare(Parameters) then copies the display fields and either loads the review being edited or
 * seeds the rating; it writes into ReviewText, so it relies on ReviewText already existing.
 * Parameters and review are saved to the bundle as JSON, and the review text as a raw string, and
 * restored key by key. PostReviewCommand validates, sends the review through the retry wrapper,
 * publishes a ReviewMessage and closes the view with the review as its result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.Utilities.Validation;
using RenvaRex.Core.Utilities.Validation.Rules;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Services.Reviews;
using Newtonsoft.Json;
using RenvaRex.Core.Utilities.Sound;
using RenvaRex.Core.ViewModels.Components.CommunityFeedback;

namespace RenvaRex.Core.ViewModels.Reviews
{
    public class CreateReviewViewModel
        : BaseViewModel
        , IMvxViewModel<CreateReviewViewModel.Parameters, Review>
    {
        private readonly IReviewsService _reviewsService;
        private readonly IRetryableService _retryableService;
        private readonly IBeep _beep;

        /// <summary>
        /// Navigation input. CanEditEntityFeatures, Initialize and PostReview read it directly, so
        /// it must be set by Prepare(parameters) or a bundle restore before they run.
        /// </summary>
        private CreateReviewViewModel.Parameters _parameters;
        private string _entityPretitle;
        private string _entityTitle;
        private string _entitySubtitle;
        private Media _entityPhoto;
        private string _viewTitle;
        /// <summary>
        /// Starts as an empty Review so Rating has a target before any parameters arrive. It is
        /// later replaced by the edited review or by a restored one.
        /// </summary>
        private Review _review = new Review();
        private ValidatableObject<string> _reviewText;
        private bool _isPosting;
        private bool _isEditing;
        /// <summary>
        /// Set only when editing an existing review and sent along with the ReviewMessage. It stays
        /// null for a new review.
        /// </summary>
        private int? _originalRating;

        /// <summary>
        /// SaveStateToBundle writes the parameters JSON, the review JSON and the raw review text
        /// under these keys, and BundleKeys lists all three.
        /// </summary>
        private const string ParamsBundleKey = "CreateReviewViewModelParamsBundleKey";
        private const string ReviewBundleKey = "CreateReviewViewModelReviewBundleKey";
        private const string ReviewTextValueBundleKey = "CreateReviewViewModelReviewTextValueBundleKey";

        public string EntityPretitle { get => this._entityPretitle; set => this.SetProperty(ref this._entityPretitle, value); }
        public string EntityTitle { get => this._entityTitle; set => this.SetProperty(ref this._entityTitle, value); }
        public string EntitySubtitle { get => this._entitySubtitle; set => this.SetProperty(ref this._entitySubtitle, value); }
        public Media EntityPhoto { get => this._entityPhoto; set => this.SetProperty(ref this._entityPhoto, value); }
        public string ViewTitle { get => this._viewTitle; set => this.SetProperty(ref this._viewTitle, value); }
        public Review Review { get => this._review; set => this.SetProperty(ref this._review, value); }
        public ValidatableObject<string> ReviewText { get => this._reviewText; set => this.SetProperty(ref this._reviewText, value); }

        /// <summary>
        /// Float view of the integer Review.Rating. Setting it truncates, so 3.7 becomes 3. The
        /// getter reports 0 and the setter does nothing while Review is null.
        /// </summary>
        public float Rating
        {
            get => this.Review?.Rating ?? 0;
            set
            {
                if (this.Review != null)
                {
                    this.Review.Rating = (int)value;
                    this.RaisePropertyChanged(() => this.Rating);
                }
            }
        }
        
        public bool IsPosting { get => this._isPosting; set => this.SetProperty(ref this._isPosting, value); }
        
        /// <summary>
        /// Also raises PostButtonTitle, because that title switches between the save label and the
        /// post label.
        /// </summary>
        public bool IsEditing
        {
            get => this._isEditing;
            set
            {
                this.SetProperty(ref this._isEditing, value);
                this.RaisePropertyChanged(() => this.PostButtonTitle);
            }
        }

        /// <summary>
        /// Names the three keys this view model saves; OnSerializedDataRestored handles each of
        /// them.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string> { ParamsBundleKey, ReviewBundleKey, ReviewTextValueBundleKey };

        /// <summary>
        /// True only for body of water, fish species and tackle gear product entities; only for
        /// these does Initialize load the feature editor.
        /// </summary>
        public bool CanEditEntityFeatures
        {
            get => this._parameters.EntityType == EntityType.BodyOfWater
                || this._parameters.EntityType == EntityType.FishSpecies
                || this._parameters.EntityType == EntityType.TackleGearProduct;
        }

        public string PostButtonTitle
        {
            get => this.IsEditing ? Strings.SaveReview.ToUpper() : Strings.PostReview.ToUpper();
        }

        /// <summary>
        /// Raised at the start of every post attempt, before any validation runs.
        /// </summary>
        public ITMvxInteraction OnPostInteraction { get; }

        public IMvxCommand PostReviewCommand { get; }
        
        /// <summary>
        /// When the view finishes and this task is still pending, ViewDestroy cancels it.
        /// </summary>
        public System.Threading.Tasks.TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public IEntityFeaturesViewModelComponent EntityFeaturesViewModelComponent { get; private set; }

        public CreateReviewViewModel(
            ICoreServices coreServices,
            IReviewsService reviewsService,
            IRetryableService retryableService,
            IBeep beep,
            IMvxHelper mvxHelper,
            IEntityFeaturesViewModelComponent entityFeaturesViewModelComponent)
            : base(coreServices)
        {
            this._reviewsService = reviewsService;
            this._retryableService = retryableService;
            _beep = beep;

            EntityFeaturesViewModelComponent = entityFeaturesViewModelComponent;
            this.OnPostInteraction = mvxHelper.CreateInteraction();

            // PostReview runs inside ExecuteProtected, whose final action clears IsPosting.
            this.PostReviewCommand = new FAMvxAsyncCommand(this.PostReview);
        }

        /// <summary>
        /// Builds ReviewText with two rules, so valid text has 20 to 2000 characters. For example,
        /// a 19-character text fails the first rule and a 2001-character text fails the second,
        /// while exactly 20 or 2000 characters pass.
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();

            // ValidatableObjects are initialized in Prepare() instead of the constructor so they aren't included in backstack serialization
            this.ReviewText = new ValidatableObject<string>(true)
                .AddRule(new TextLengthValidationRule(TextLengthValidationRule.ComparisonOperator.GreaterThanOrEqualTo, 20, string.Format(Strings.AtLeastXCharacters, 20).ToLower(), true))
                .AddRule(new TextLengthValidationRule(TextLengthValidationRule.ComparisonOperator.LessThanOrEqualTo, 2000, string.Format(Strings.AtTheMostXCharacters, 2000).ToLower(), false));
        }

        public override async Task Initialize()
        {
            // At most 10 features are listed, both for reading and for editing.
            if(this.CanEditEntityFeatures)
            {
                // Loads the feature component in edit mode for this entity and passes AliveToken
                // as its cancellation token.
                await this.EntityFeaturesViewModelComponent.Initialize(
                    this._parameters.EntityId,
                    this._parameters.EntityType,
                    EntityFeaturesMode.Edit,
                    maxFeaturesCountRead: 10,
                    maxFeaturesCountEdit: 10,
                    cancellationToken: this.AliveToken);
            }
        }

        /// <summary>
        /// Keeps the parameters for later reads by CanEditEntityFeatures, Initialize and
        /// PostReview, then copies them onto the bindable properties.
        /// </summary>
        public void Prepare(CreateReviewViewModel.Parameters parameters)
        {
            this._parameters = parameters;
            this.AssignFromParameters(parameters);
        }

        /// <summary>
        /// The text is stored as a raw string, and only when it is non-empty. An empty draft
        /// therefore leaves no entry, and on restore ReviewText keeps its initial value.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            bundle.Data[ParamsBundleKey] = this.CoreServices.JsonService.SerializeObject(this._parameters);
            bundle.Data[ReviewBundleKey] = this.CoreServices.JsonService.SerializeObject(this.Review);
            if (!string.IsNullOrEmpty(this.ReviewText?.Value))
            {
                bundle.Data[ReviewTextValueBundleKey] = this.ReviewText.Value;
            }
        }

        /// <summary>
        /// Each key restores its own piece. Restoring the parameters reruns AssignFromParameters,
        /// which, for an edit, sets Review and text to ReviewToBeEdited's values. If the parameters
        /// entry is handled after the review or text entries, those restored values are replaced.
        /// </summary>
        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == ParamsBundleKey)
            {
                this._parameters = this.CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
                this.AssignFromParameters(this._parameters);
            }
            else if (bundleKey == ReviewBundleKey)
            {
                this.Review = this.CoreServices.JsonService.DeserializeObject<Review>(serializedParameter);
            }
            else if (bundleKey == ReviewTextValueBundleKey)
            {
                // ReviewText is created in the parameterless Prepare. If it does not exist yet,
                // the saved text is not applied.
                if (this.ReviewText != null)
                {
                    this.ReviewText.Value = serializedParameter;
                }
            }
        }

        /// <summary>
        /// Null parameters leave every property unchanged. A missing photo falls back to the entity
        /// type's list placeholder. For an edit, the review, its text and its rating are loaded and
        /// the rating is also remembered in _originalRating. Otherwise Rating is seeded from
        /// InitialRating, or 0 when that is null.
        /// </summary>
        private void AssignFromParameters(Parameters parameters)
        {
            if (parameters != null)
            {
                this.EntityPretitle = parameters.EntityPretitle;
                this.EntityTitle = parameters.EntityTitle;
                this.EntitySubtitle = parameters.EntitySubtitle;
                this.EntityPhoto = parameters.EntityPhoto ?? new Media { MediaUri = parameters.EntityType.GetListItemPlaceholder() };
                this.ViewTitle = parameters.ViewTitle;

                if (parameters.ReviewToBeEdited != null)
                {
                    this.IsEditing = true;
                    // Review becomes the edited instance itself, so PostReview's later changes to
                    // Text, Date and IsEdited are made on that same object.
                    this.Review = parameters.ReviewToBeEdited;
                    this.ReviewText.Value = parameters.ReviewToBeEdited.Text;
                    // Review was assigned just above, so this writes the same rating back, and its
                    // main effect is to raise Rating's change notification.
                    this.Rating = parameters.ReviewToBeEdited.Rating;
                    this._originalRating = parameters.ReviewToBeEdited.Rating;
                }
                else
                {
                    this.Rating = parameters.InitialRating ?? 0;
                }
            }
        }

        /// <summary>
        /// Cleanup happens only when the view is finishing: a pending CloseCompletionSource is
        /// canceled and the feature component is torn down. A non-finishing destroy only passes
        /// through to the base.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && this.CloseCompletionSource != null
                && !this.CloseCompletionSource.Task.IsCompleted
                && !this.CloseCompletionSource.Task.IsFaulted)
            {
                this.CloseCompletionSource?.TrySetCanceled();
            }

            if (viewFinishing)
            {
                this.EntityFeaturesViewModelComponent.ViewDestroy();
            }

            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Invalid text beeps and stops. A zero rating also shows an alert and stops. Otherwise
        /// IsPosting is set, the text, a UTC tick timestamp and the edit flag are written into
        /// Review, and the review is sent through the retry wrapper. A null result ends without
        /// closing the view. Otherwise a Create or Update message is published, the view closes,
        /// and a success alert is shown.
        /// </summary>
        private Task PostReview()
        {
            return this.ExecuteProtected(async () =>
            {
                this.OnPostInteraction.Raise();

                if (!this.ReviewText.IsValid)
                {
                    _beep.Play();
                    return;
                }

                // Zero means no stars were picked, which is the starting value for a new review
                // with no InitialRating.
                if (this.Review.Rating == 0)
                {
                    this.UserInteraction.LowPriorityAlert(Strings.PleaseSelectNumberOfStars);
                    _beep.Play();
                    return;
                }

                this.IsPosting = true;

                this.Review.Text = this.ReviewText.Value;
                // Stored as DateTime ticks in UTC rather than as a formatted date.
                this.Review.Date = DateTime.UtcNow.Ticks;
                this.Review.IsEdited = this.IsEditing;
                // The service call gets the entity id and type from the parameters and the Review
                // with its updated fields.
                var review = await this._retryableService.ExecuteApiAsync(() => this._reviewsService.CreateUpdateReview(this._parameters.EntityId, this._parameters.EntityType, this.Review));
                
                if (review == null)
                {
                    return;
                }

                this.Messenger.Publish(new ReviewMessage(
                    this,
                    review,
                    action: this.IsEditing ? ReviewMessage.CUDAction.Update : ReviewMessage.CUDAction.Create,
                    this._parameters.EntityType,
                    this._parameters.EntityId,
                    this._originalRating));
                // Closes with the local Review as the navigation result, while the message above
                // carries the review returned by the service.
                await this.NavigationService.Close(this, this.Review);

                // This alert is raised after the close call has completed.
                this.UserInteraction.LowPriorityAlert(
                    this.IsEditing
                    ? Strings.YourReviewHasBeenEditedSuccessfully
                    : Strings.YourReviewHasBeenPostedSuccessfully);
            }, finalAction: () =>
            {
                this.IsPosting = false;
                return Task.CompletedTask;
            });
        }
        
        /// <summary>
        /// One constructor is for a new review seeded with a required initial rating, and the other
        /// is for an optional review to edit. Both delegate to BaseInit with only their own value,
        /// so a Parameters object never carries both a ReviewToBeEdited and an InitialRating.
        /// </summary>
        public class Parameters
        {
            public EntityType EntityType { get; private set; }
            public string EntityId { get; private set; }
            public string EntityPretitle { get; private set; }
            public string EntityTitle { get; private set; }
            public Media EntityPhoto { get; private set; }
            public string EntitySubtitle { get; private set; }
            public string ViewTitle { get; private set; }
            public int? InitialRating { get; private set; }
            public Review ReviewToBeEdited { get; private set; }

            public Parameters(
                EntityType entityType,
                string entityId,
                string entityPretitle,
                string entityTitle,
                string subtitle,
                Media entityPhoto,
                string viewTitle,
                int initialRating)
            {
                this.BaseInit(
                    entityType,
                    entityId,
                    entityPretitle,
                    entityTitle,
                    subtitle,
                    entityPhoto,
                    viewTitle,
                    initialRating);
            }

            public Parameters(
                EntityType entityType,
                string entityId,
                string entityPretitle,
                string entityTitle,
                string entitySubtitle,
                Media entityPhoto,
                string viewTitle,
                Review reviewToBeEdited = null)
            {
                this.BaseInit(
                    entityType,
                    entityId,
                    entityPretitle,
                    entityTitle,
                    entitySubtitle,
                    entityPhoto,
                    viewTitle,
                    reviewToBeEdited: reviewToBeEdited);
            }

            private void BaseInit(
                EntityType entityType,
                string entityId,
                string entityPretitle,
                string entityTitle,
                string entitySubtitle,
                Media entityPhoto,
                string viewTitle,
                int? initialRating = null,
                Review reviewToBeEdited = null)
            {
                this.EntityType = entityType;
                this.EntityId = entityId;
                this.EntityPretitle = entityPretitle;
                this.EntityTitle = entityTitle;
                this.EntitySubtitle = entitySubtitle;
                this.EntityPhoto = entityPhoto;
                this.ViewTitle = viewTitle;
                this.ReviewToBeEdited = reviewToBeEdited;

                this.InitialRating = initialRating;
            }
        }
    }
}
