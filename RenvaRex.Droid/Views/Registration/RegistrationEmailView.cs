/*
 * Runs the email step of the registration flow as an Android activity and reports its step number
 * and title to the shared step base view. When the view model is set, it applies the brand theme,
 * inflates the layout and configures the email field, then one MvvmCross binding set ties the
 * field's text, validation, loading and error text, the back and next controls, and the button's
 * loading state to the view model. The keyboard's Next action and the hardware back key run the
 * same view model commands as the on-screen controls. Results for one request code go to
 * PlatformPasswordManager, and failures there or during teardown are logged instead of thrown.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Views.InputMethods;
using RenvaRex.Core;
using RenvaRex.Core.Models;
using RenvaRex.Core.ViewModels.Registration;
using RenvaRex.Droid.Controls;
using RenvaRex.Droid.Utilities.Auth;
using RenvaRex.Droid.Views.Registration.Controls;
using MvvmCross.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Registration
{
    [global::Android.App.Activity(Label = "RegistrationEmailView", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class RegistrationEmailView : RegistrationStepBaseView<RegistrationEmailViewModel>
    {
        #region Fields

        private TextView _emailErrorText;
        private MaterialEditText _emailText;
        private MainButton _nextButton;

        #endregion

        protected override int StepNumber => 4;

        protected override string StepTitle => "What’s your email?";

        protected override void OnViewModelSet()
        {
            // The brand theme must be set before SetContentView, because Android applies a theme
            // only to views inflated after it is set.
            var brand = MvvmCross.Mvx.IoCProvider.Resolve<Droid.Brands.IBrandable>();
            SetTheme(brand.LoginProcessTheme);
            SetContentView(Resource.Layout.RegistrationEmailView);

            base.OnViewModelSet();

            _emailText = FindViewById<MaterialEditText>(Resource.Id.photo_text_email);
            _emailText.Hint = "Email address";
            // The error label's visibility follows the field's validation state. It is shown only
            // for Invalid.
            _emailText.ValidationStateChanged += EmailField_ValidationStateChanged;
            // The class and variation flags are OR-ed together so the keyboard offers an email
            // layout while the field stays plain text.
            _emailText.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationEmailAddress;
            _emailText.MaxLength = 60;
            _emailErrorText = FindViewById<TextView>(Resource.Id.photo_text_email_error);

            // Focus is requested only when there is no email yet, so an email already held by the
            // view model is not put in edit focus.
            if (string.IsNullOrEmpty(ViewModel.Email))
            {
                _emailText.Focus();
            }

            var headerView = FindViewById<RegistrationHeaderView>(Resource.Id.registrationHeader);
            _nextButton = FindViewById<MainButton>(Resource.Id.nextButton);

            // This replaces the AdjustPan mode from the activity attribute at runtime, so the
            // window resizes when the keyboard opens.
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            // This handler is removed again in OnDestroy.
            _emailText.EditText.EditorAction += EmailText_EditorAction;

            var set = this.CreateBindingSet<RegistrationEmailView, RegistrationEmailViewModel>();

            set.Bind(_emailText)
                .For(v => v.Text)
                .To(m => m.Email);

            set.Bind(_emailText)
                .For(v => v.ValidationState)
                .To(m => m.EmailValidationState);

            set.Bind(_emailText)
                .For(v => v.IsLoading)
                .To(m => m.EmailIsLoading);

            // With no For clause, the binding uses the TextView's default target, so the view
            // model's message becomes the label text.
            set.Bind(_emailErrorText)
                .To(m => m.EmailValidationMessage);

            //Events
            set.Bind(headerView.Back)
                .For("Click")
                .To(m => m.BackCommand);

            // A button bound without For runs the command on click.
            set.Bind(_nextButton.Button)
                .To(m => m.NextCommand);

            set.Bind(_nextButton)
                .For(v => v.IsLoading)
                .To(m => m.IsLoading);

            set.Apply();
        }

        private void EmailField_ValidationStateChanged(MaterialEditText sender, ValidationState validationState)
        {
            _emailErrorText.Visibility = validationState == ValidationState.Invalid ? ViewStates.Visible : ViewStates.Invisible;
        }

        /// <summary>
        /// Only the Next IME action advances, and other actions such as Done are ignored; the
        /// null-conditional calls do nothing when the view model or command is missing.
        /// </summary>
        private void EmailText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Next)
            {
                ViewModel?.NextCommand?.Execute();
            }
        }

        /// <summary>
        /// The base handler runs first. Only request code 1000001 is handled, and other codes fall
        /// through the switch. Any exception is logged and not rethrown, so a failed
        /// credential-save result does not end the activity.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                switch (requestCode)
                {
                    case 1000001:
                        PlatformPasswordManager.Instance.OnSaveCredentialsPromptResult(resultCode, data);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// If OnViewModelSet never ran, _emailText is null. The NullReferenceException from
        /// unsubscribing is then caught and logged.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                _emailText.EditText.EditorAction -= EmailText_EditorAction;
            }
            catch (System.Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// The base implementation is not called, so the activity does not finish by itself on
        /// back; BackCommand decides what happens, and nothing happens when it is null.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.BackCommand?.Execute();
        }
    }
}
