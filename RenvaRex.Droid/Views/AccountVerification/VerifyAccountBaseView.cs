using Android.Widget;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Controls;

namespace RenvaRex.Droid.Views.AccountVerification
{
    /// <summary>
    /// Shared base for the account verification steps: a back button, a title, a description and
    /// a next button. Subclasses set their layout before calling base.OnViewModelSet, which looks
    /// these views up in it.
    /// </summary>
    public abstract class VerifyAccountBaseView<T> : BaseView<T> where T : BaseViewModel
    {
        #region Design
        protected ImageView _backButton;
        protected MainButton _nextButton;
        TextView _stepTitleText;
        TextView _stepDescriptionText;
        #endregion

        #region Properties

        protected string StepTitle
        {
            get => _stepTitleText.Text;
            set => _stepTitleText.Text = value;
        }

        protected string StepDescription
        {
            get => _stepDescriptionText.Text;
            set => _stepDescriptionText.Text = value;
        }
        #endregion

        #region Methods

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            _backButton = FindViewById<ImageView>(Resource.Id.back_button);
            _nextButton = FindViewById<MainButton>(Resource.Id.nextButton);
            _stepTitleText = FindViewById<TextView>(Resource.Id.verify_account_title);
            _stepDescriptionText = FindViewById<TextView>(Resource.Id.verify_account_description);
        }
        #endregion
    }
}
