/*
 * Onboarding screen for gear setups. Its main action starts a new setup in the shared
 * ITackleGearSetupState, closes this screen, then opens AddEditTackleGearSetupViewModel as a
 * bottom sheet; the secondary action reuses BackCommand.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Onboarding;
using RenvaRex.Core.ViewModels.TackleGear.Utils;

namespace RenvaRex.Core.ViewModels.TackleGear
{
    public class TackleGearSetupOnboardingViewModel : BaseOnboardingViewModel
    {
        private readonly ITackleGearSetupState _tackleGearSetupState;

        public TackleGearSetupOnboardingViewModel(
            ICoreServices coreServices,
            ITackleGearSetupState tackleGearSetupState)
            : base(coreServices)
        {
            _tackleGearSetupState = tackleGearSetupState;
            MainActionCommand = new FAMvxAsyncCommand(CreateGearSetupAsync);
            SecondaryActionCommand = BackCommand;
        }

        public override string RemoteMainImage3_4 => "onboarding_tackle_setup_3_4";
        public override string RemoteMainImage9_16 => "onboarding_tackle_setup_9_16";

        public override string Title => Strings.CreateAGearSetup;
        public override string Description => Strings.TackleGearSetupOnboardingDescription;

        /// <summary>
        /// ToUpper uses the current culture, so casing follows the user's locale.
        /// </summary>
        public override string MainActionTitle => Strings.CreateAGearSetup.ToUpper();
        public override string SecondaryActionTitle => Strings.NoMaybeLater.ToUpper();

        private async Task CreateGearSetupAsync()
        {
            // The new setup is started before this screen closes and before the edit screen is
            // requested.
            _tackleGearSetupState.StartNewGearSetup();
            await NavigationService.Close(this);
            // The bottom-sheet flag travels as text, true.ToString() being "True".
            await NavigationService.Navigate<AddEditTackleGearSetupViewModel>(
                new MvvmCross.ViewModels.MvxBundle(
                    new System.Collections.Generic.Dictionary<string, string>
                    {
                        {PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString()},
                    }));
        }
    }
}
