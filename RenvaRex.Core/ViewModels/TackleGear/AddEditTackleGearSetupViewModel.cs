/*
 * Lets the user name a gear setup held in the shared setup state, then either saves an edited
 * setup or moves on to picking products for a new one. Prepare builds the name validator and seeds
 * it from the state's setup. ViewAppeared hooks the validator's change events so the continue
 * command's enabled state follows IsValid, and ViewDisappeared unhooks them. Continue copies the
 * name into the shared setup. When editing, it saves through the helper and closes on success;
 * otherwise it navigates to the products selector. Bundle save and restore pass through to the
 * state object.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.TackleGear.Components;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.Utilities.Validation;
using RenvaRex.Core.Utilities.Validation.Rules;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    public class AddEditTackleGearSetupViewModel : BaseViewModel
    {
        /// <summary>
        /// GearSetup and IsEditing are read through this object on every access, so they give null
        /// and false until it holds a state.
        /// </summary>
        private readonly ITackleGearSetupState _tackleGearSetupState;
        private ValidatableObject<string> _setupName;
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// The only bundle key for this screen; each restored key is passed on to the state object
        /// in OnSerializedDataRestored.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string>() { "TackleGearSetupState" };

        public TackleGearSetup GearSetup => _tackleGearSetupState.State?.GearSetup;
        public bool IsEditing => _tackleGearSetupState.State?.IsEditing ?? false;

        public ValidatableObject<string> SetupName
        {
            get => _setupName;
            set => SetProperty(ref _setupName, value);
        }

        /// <summary>
        /// GearSetup and its Products are dereferenced without null checks, so a setup must be in
        /// the state before this is read.
        /// </summary>
        public bool AreGearsValid => GearSetup.Products.Any();

        /// <summary>
        /// With one product this gives Strings.OneItem; with three it formats Strings.XItems with
        /// 3, and zero also takes the XItems branch.
        /// </summary>
        public string FormattedGearCount => GearSetup.Products.Count == 1 ? 
            Strings.OneItem : string.Format(Strings.XItems, GearSetup.Products.Count);

        public ITackleGearSetupHelper TackleGearSetupHelper { get; }
        public IMvxCommand ContinueCommand { get; set; }
        public IMvxCommand SelectGearProductsCommand { get; set; }

        public AddEditTackleGearSetupViewModel(
            ICoreServices coreServices,
            ITackleGearSetupHelper tackleGearSetupHelper,
            ITackleGearSetupState tackleGearSetupState)
            : base(coreServices)
        {
            TackleGearSetupHelper = tackleGearSetupHelper;
            _tackleGearSetupState = tackleGearSetupState;
            
            // SetupName is null until Prepare runs, so the null-conditional keeps the command
            // disabled until then.
            ContinueCommand = new FAMvxAsyncCommand(
                ContinueAsync,
                () => SetupName?.IsValid ?? false);
            SelectGearProductsCommand = new FAMvxAsyncCommand(SelectGearProductsAsync);

            ViewName = Strings.CreateGearSetup;

            // The linked source is canceled when AliveToken is, so the save call below stops with
            // the view model's lifetime.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
        }

        public override void Prepare()
        {
            base.Prepare();

            // validateOnValueChange re-runs both rules on every Value set: the name is required
            // and may have at most 25 characters.
            SetupName = new ValidatableObject<string>(validateOnValueChange: true)
                .AddRule(new IsNotNullOrEmptyValidationRule<string>(Strings.Required.ToUpper()))
                .AddRule(new TextLengthValidationRule(
                    TextLengthValidationRule.ComparisonOperator.LessThanOrEqualTo,
                25, 
                    string.Format(Strings.AtTheMostXCharacters, 25).ToUpper(), 
                    false));

            // A new setup with no name seeds null here, which fails the required rule.
            SetupName.Value = GearSetup?.Name;

            // Set again here because IsEditing is only known once the state is available; the
            // constructor always sets the create title.
            ViewName = IsEditing ? Strings.EditSetup : Strings.CreateGearSetup;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Subscribed on each appearance and removed in ViewDisappeared, so the handler is
            // never attached twice.
            SetupName.PropertyChanged += SetupName_PropertyChanged;
            // Forces a validation pass so IsValid, and with it the command, reflects the seeded
            // name as soon as the view shows.
            SetupName.Validate();

            // Raised on each appearance because the setup's products may have changed while the
            // selector screen was on top.
            RaisePropertyChanged(() => GearSetup);
            RaisePropertyChanged(() => IsEditing);
            RaisePropertyChanged(() => FormattedGearCount);
            RaisePropertyChanged(() => AreGearsValid);
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            SetupName.PropertyChanged -= SetupName_PropertyChanged;
        }

        private Task ContinueAsync()
        {
            return this.ExecuteProtected(async () =>
            {
                // Repeats the CanExecute check, so an invalid name never reaches the save or the
                // navigation.
                if (SetupName?.IsValid != true)
                {
                    return;
                }

                if (IsEditing)
                {
                    // The name is written into the shared setup before saving, so the helper
                    // receives the edited name.
                    GearSetup.Name = SetupName.Value;

                    // The screen closes only when the helper returns true; otherwise it stays open
                    // with the edits kept.
                    if (await TackleGearSetupHelper.AddEditGearSetup(GearSetup, true, _cancellationTokenSource.Token))
                    {
                        await NavigationService.Close(this);
                    }
                }
                else
                {
                    // A new setup is not saved here; saving happens from the selector screen's
                    // continue step.
                    await SelectGearProductsAsync();
                }
            });
        }

        private async Task SelectGearProductsAsync()
        {
            // SelectGearProductsCommand has no validity check, so whatever name is typed, even an
            // invalid one, is copied into the setup.
            GearSetup.Name = SetupName.Value;

            await NavigationService.Navigate<TackleGearSetupProductsSelectorViewModel>();
        }

        private void SetupName_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsValid changes affect CanExecute, so other property notifications are ignored.
            if (e.PropertyName == nameof(SetupName.IsValid))
            {
                ContinueCommand.RaiseCanExecuteChanged();
            }
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            this.ExecuteProtected(() =>
            {
                base.SaveStateToBundle(bundle);
                _tackleGearSetupState.SaveToBundle(bundle);
            });
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            this.ExecuteProtected(() =>
            {
                base.OnSerializedDataRestored(bundleKey, serializedParameter);
                _tackleGearSetupState.ReloadFromBundleIfNeeded(bundleKey, serializedParameter);
            });
        }
    }
}
