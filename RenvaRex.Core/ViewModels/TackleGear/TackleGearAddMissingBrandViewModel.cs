/*
 * Collects a brand name, looks it up through the tackle gear service, and closes, returning an
 * IdDescription to the caller. Whether the name is valid decides whether the report command is
 * enabled; that link is hooked in ViewAppeared and removed in ViewDisappeared. IsLoading is set
 * for the lookup and cleared in the finally action. If the view is destroyed for good while the
 * result is still pending, the completion source is canceled so the awaiting side gets a
 * cancellation instead of a result.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Validation;
using RenvaRex.Core.Utilities.Validation.Rules;
using System.Threading.Tasks;
using System;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.TackleGear;
using System.Threading;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    public class TackleGearAddMissingBrandViewModel : BaseViewModel, IMvxViewModelResult<IdDescription<string>>
    {
        public const int MIN_BRAND_NAME_CHARACTERS = 2;
        public const int MAX_BRAND_NAME_CHARACTERS = 250;

        private readonly ITackleGearService _tackleGearService;

        private ValidatableObject<string> _brandName;
        private CancellationTokenSource _cancellationTokenSource;
        private bool _isLoading;

        public ValidatableObject<string> BrandName
        {
            get => _brandName;
            set => SetProperty(ref _brandName, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            private set => SetProperty(ref _isLoading, value);
        }

        public IMvxCommand ReportMissingBrandCommand { get; set; }

        /// <summary>
        /// Holds the pending result for the caller; ViewDestroy cancels it if it has not completed.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public TackleGearAddMissingBrandViewModel(ICoreServices coreServices,
            ITackleGearService tackleGearService)
            : base(coreServices)
        {
            _tackleGearService = tackleGearService;

            ReportMissingBrandCommand = new FAMvxAsyncCommand(
                ReportMissingBrandAsync,
                () => BrandName?.IsValid ?? false);

            ViewName = Strings.AddMissingBrand;

            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
        }

        public override void Prepare()
        {
            base.Prepare();

            // The name is required and needs at least 2 characters: "A" fails the length rule,
            // "Ab" passes.
            BrandName = new ValidatableObject<string>(validateOnValueChange: true)
                .AddRule(new IsNotNullOrEmptyValidationRule<string>(Strings.Required.ToUpper()))
                    .AddRule(new TextLengthValidationRule(
                        TextLengthValidationRule.ComparisonOperator.GreaterThanOrEqualTo, 2, string.Format(Strings.AtLeastXCharacters, 2).ToUpper(), true));
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Attached per appearance and detached in ViewDisappeared, so the handler never runs
            // twice.
            BrandName.PropertyChanged += BrandName_PropertyChanged;
            // Validates once on show so the command starts with the correct enabled state.
            BrandName.Validate();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            BrandName.PropertyChanged -= BrandName_PropertyChanged;
        }

        private void BrandName_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BrandName.IsValid))
            {
                ReportMissingBrandCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task ReportMissingBrandAsync()
        {
            await this.ExecuteProtected(async () =>
            {
                // Repeats the CanExecute check so an invalid name never reaches the service.
                if (BrandName?.IsValid != true)
                {
                    return;
                }

                IsLoading = true;

                // Report the missing brand:
                var brand = await _tackleGearService
                    .GetManufacturerByNameIfExists(BrandName.Value, _cancellationTokenSource.Token);

                // The success alert is shown whether or not a match was found.
                await UserInteraction.LowPriorityAlertAsync(
                    Strings.TheBrandHasBeenSuccesfullyAdded,
                    AlertLength.Short);

                // Return it to the caller so it can reload it:
                await NavigationService.Close(this, brand?.ToIdDescription() ?? new IdDescription<string>
                {
                    Description = BrandName?.Value
                });

            },
            finallyAction: () =>
            {
                // Runs on success, failure and the early return alike, so IsLoading never stays
                // set; on the early return it was never raised.
                IsLoading = false;
                return Task.CompletedTask;
            });
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cancels only when the view is finishing and the result is still pending, so a
            // completed close is never overwritten.
            if (viewFinishing && CloseCompletionSource.IsInProgress())
            {
                CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
