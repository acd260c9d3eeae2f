/*
 * Base for registration step screens that fills the shared RegistrationHeaderView with the step
 * number and title each subclass supplies. A subclass must call SetContentView with a layout
 * containing registrationHeader before calling base.OnViewModelSet, as RegistrationUsernameView
 * does.
 */
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.ViewModels.Registration;
using RenvaRex.Droid.Controls;
using RenvaRex.Droid.Views.Registration.Controls;
using MvvmCross.Platforms.Android.Views;

namespace RenvaRex.Droid.Views.Registration
{
    public abstract class RegistrationStepBaseView<T> : BaseView<T> where T : Core.ViewModels.BaseViewModel
    {
        #region Design
        RegistrationHeaderView _registrationHeader;
        #endregion

        #region Properties

        protected abstract int StepNumber { get; }
        protected abstract string StepTitle { get; }
        #endregion

        #region Methods

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            _registrationHeader = FindViewById<RegistrationHeaderView>(Resource.Id.registrationHeader);

            // StepNumber and StepTitle are read once here, so later changes to them do not reach
            // the header.
            _registrationHeader.StepNumber = StepNumber;
            _registrationHeader.StepTitle = StepTitle;
        }
        #endregion
    }
}
