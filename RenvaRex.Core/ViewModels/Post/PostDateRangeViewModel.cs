/*
 * Drives the date step of creating a report post. It reads and writes the start and end dates
 * stored as epoch values on the shared post state, shows them in the user's preferred date format,
 * and lets the user pick each date in a picker dialog. Initialization sets the start date to
 * today's UTC date unless earlier data was restored. Each pick and each attempt to continue
 * rechecks that the end date is absent or not before the start date, and the flow moves on only
 * when that check passes.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Reports;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Post
{
    public class PostDateRangeViewModel : PostBaseCreationViewModel
    {
        private readonly IPreferencesModel _preferences;
        private bool _isSelectingStartDate;
        private bool _isSelectingEndDate;

        protected override PostCreationStep Step => PostCreationStep.DateRange;

        /// <summary>
        /// Both strings are rebuilt from the model on each read, so a date change reaches the view
        /// only after RaisePropertyChanged is raised for the matching name.
        /// </summary>
        public string StartDate => ModelStartDate.ToDateString(_preferences.DateFormat.Id);
        public string? EndDate => ModelEndDate?.ToDateString(_preferences.DateFormat.Id);

        public bool IsSelectingStartDate
        {
            get => _isSelectingStartDate;
            set => SetProperty(ref _isSelectingStartDate, value);
        }

        public bool IsSelectingEndDate
        {
            get => _isSelectingEndDate;
            set => SetProperty(ref _isSelectingEndDate, value);
        }

        /// <summary>
        /// Null when the post in the shared state is not a Report; the date properties below
        /// dereference it with !, so this step needs a Report post.
        /// </summary>
        private Report? ReportModel => PostState.Post as Report;

        private DateTime ModelStartDate
        {
            // Needs StartDate to be set and convertible; Initialize sets it for a new post.
            get => ReportModel!.StartDate.ToDateTime()!.Value;
            // The time of day is dropped before conversion, so only the calendar day is stored.
            set => ReportModel!.StartDate = value.Date.Epoch();
        }

        private DateTime? ModelEndDate
        {
            get => ReportModel!.EndDate?.ToDateTime() ?? null;
            set => ReportModel!.EndDate = value?.Epoch() ?? null;
        }

        public IMvxAsyncCommand ChangeStartDateCommand { get; }
        public IMvxAsyncCommand ChangeEndDateCommand { get; }

        public string AddReportDateExplanation => Strings.AddReportDateExplanation;

        /// <summary>
        /// Starts true so that no range error is shown before any date is picked.
        /// </summary>
        private bool _isDateRangeValid = true;
        public bool IsDateRangeValid
        {
            get => _isDateRangeValid;
            set => SetProperty(ref _isDateRangeValid, value);
        }

        public PostDateRangeViewModel(
            ICoreServices coreServices,
            IPostCreationFlowService postCreationFlowService,
            IPostCreationState state
        ) : base(coreServices, postCreationFlowService, state)
        {
            _preferences = coreServices.Preferences.UserPreferences;

            ChangeStartDateCommand = new FAMvxAsyncCommand(PickStartDateAsync);
            ChangeEndDateCommand = new FAMvxAsyncCommand(PickEndDateAsync);

            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Log a Fishing Report - Date";
        }


        public override async Task Initialize()
        {
            ViewName = Strings.AddFishingReportDate;
            await base.Initialize();
            // Restored data keeps its saved start date instead of being reset to today.
            if (WasDataRestored)
            {
                return;
            }

            ModelStartDate = DateTime.UtcNow.Date;
        }

        private async Task PickStartDateAsync()
        {
            try
            {
                IsSelectingStartDate = true;
                // There is no lower bound, and the upper bound is 50 years after the local current
                // time.
                var resultDate = await SelectDateAsync(
                    "FROM DATE",
                    ModelStartDate,
                    null,
                    DateTime.Now.AddYears(50)
                );
                // A cancelled picker gives no DateTime and leaves the date unchanged, but the
                // range is still rechecked.
                if (resultDate is DateTime dt)
                {
                    ModelStartDate = dt.Date.Date;
                    await RaisePropertyChanged(nameof(StartDate));
                }
                ValidateRange();
            }
            finally
            {
                // Runs even if the picker throws, so the selecting flag never stays set.
                IsSelectingStartDate = false;
            }
        }

        public async Task PickEndDateAsync()
        {
            try
            {
                IsSelectingEndDate = true;
                var resultDate = await SelectDateAsync(
                    "TO DATE",
                    ModelEndDate,
                    null,
                    DateTime.Now.AddYears(50)
                );
                if (resultDate is DateTime dt)
                {
                    ModelEndDate = dt.Date.Date;
                    await RaisePropertyChanged(nameof(EndDate));
                }
                ValidateRange();
            }
            finally
            {
                IsSelectingEndDate = false;
            }
        }

        protected override async Task ContinueAsync()
        {
            ValidateRange();
            // With an invalid range the user stays on this step and IsDateRangeValid remains
            // false.
            if (IsDateRangeValid)
            {
                await base.ContinueAsync();
            }
        }

        private void ValidateRange()
        {
            var startDateTime = ModelStartDate;
            var endDateTime = ModelEndDate;

            // A missing end date counts as valid. For example, a start of 10 March with an end of
            // 9 March gives false, while an end of 10 March gives true because equal days pass.
            IsDateRangeValid = endDateTime == null
                || (startDateTime <= endDateTime);
        }
    }
}
