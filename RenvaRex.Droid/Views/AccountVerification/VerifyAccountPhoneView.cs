/*
 * Drives the account-verification step where the user enters a mobile number. OnViewModelSet
 * applies the brand theme, inflates the layout, sets up the phone field and binds it, the country
 * label and the buttons to VerifyAccountPhoneViewModel. The bound CountryAbbreviation then swaps
 * in a phone-number formatter for that country. Pressing the keyboard Go key runs the same
 * NextCommand as the next button, and OnResume refocuses the field while no number has been
 * entered.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Telephony;
using Android.Text;
using Android.Views;
using Android.Widget;
using RenvaRex.Core;
using RenvaRex.Core.ViewModels.AccountVerification;
using RenvaRex.Droid.Brands;
using RenvaRex.Droid.Controls;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using System;

namespace RenvaRex.Droid.Views.AccountVerification
{
    [Activity(Label = "VerifyAccountPhoneView", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class VerifyAccountPhoneView : VerifyAccountBaseView<VerifyAccountPhoneViewModel>
    {
        #region Design

        TextView _phoneErrorText;
        TextView _phoneCountryCodeText;


        MaterialEditText _phoneText;
        #endregion

        #region Properties

        /// <summary>
        /// Formatter currently attached to the phone field, kept so it can be detached when the
        /// country changes.
        /// </summary>
        PhoneNumberFormattingTextWatcher _phoneNumberFormattingTextWatcher;
        string _countryAbbreviation;
        public string CountryAbbreviation
        {
            get
            {
                return _countryAbbreviation;
            }
            // Set by the binding to the view model's CountryAbbreviation, so _phoneText must
            // already be found. OnViewModelSet assigns it before set.Apply. The old watcher is
            // removed first so only one formatter rewrites the text at a time.
            set
            {
                _countryAbbreviation = value;
                if (_phoneNumberFormattingTextWatcher != null)
                {
                    _phoneText.EditText.RemoveTextChangedListener(_phoneNumberFormattingTextWatcher);
                }
                // API 21 and later accept a country code, so numbers are formatted for the chosen
                // country. Older versions only offer the constructor that formats by the device's
                // default locale.
                if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Lollipop)
                {
                    _phoneNumberFormattingTextWatcher = new PhoneNumberFormattingTextWatcher(value);
                }
                else
                {
                    _phoneNumberFormattingTextWatcher = new PhoneNumberFormattingTextWatcher();
                }
                _phoneText.EditText.AddTextChangedListener(_phoneNumberFormattingTextWatcher);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs on every resume, including when returning from another screen. An empty field gets
        /// focus and the keyboard again, and a number already entered is left alone.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (string.IsNullOrEmpty(ViewModel.Phone))
            {
                _phoneText.Focus();
                _phoneText.ShowSoftKeyboard();
            }
        }

        #endregion

        protected override void OnViewModelSet()
        {
            // The theme is set before SetContentView so the layout is inflated with the brand's
            // login-process styles.
            int theme = Mvx.IoCProvider.Resolve<IBrandable>().LoginProcessTheme;
            SetTheme(theme);

            SetContentView(Resource.Layout.view_verify_account_phone);
            base.OnViewModelSet();

            #region Views
            _phoneCountryCodeText = FindViewById<TextView>(Resource.Id.phoneCountryCodeText);
            _phoneText = FindViewById<MaterialEditText>(Resource.Id.phoneText);
            _phoneText.Hint = "Mobile Number";
            _phoneText.ValidationStateChanged += PhoneField_ValidationStateChanged;
            _phoneText.InputType = Android.Text.InputTypes.ClassPhone;
            _phoneText.MaxLength = 16;
            _phoneErrorText = FindViewById<TextView>(Resource.Id.phoneErrorText);
            _phoneText.EditText.EditorAction += PhoneText_EditorAction;

            #endregion

            #region Strings

            StepTitle = ViewModel.ViewName;
            StepDescription = "We will send you a 6-digit code to enter for verification. We won’t use your information for anything else.";

            #endregion

            #region Binding
            var set = this.CreateBindingSet<VerifyAccountPhoneView, VerifyAccountPhoneViewModel>();

            // Feeds the selected country into the CountryAbbreviation setter, which replaces the
            // formatter each time the country changes.
            set.Bind(this).For(v => v.CountryAbbreviation).To(m => m.CountryAbbreviation);
            set.Bind(_phoneCountryCodeText).To(m => m.CountryAndCode);


            set.Bind(_phoneText).For(v => v.Text).To(m => m.Phone);
            set.Bind(_phoneText).For(v => v.ValidationState).To(m => m.PhoneValidationState);
            set.Bind(_phoneText).For(v => v.IsLoading).To(m => m.PhoneIsLoading);

            set.Bind(_phoneErrorText).To(m => m.PhoneValidationMessage);


            set.Bind(_backButton).For("Click").To(m => m.BackCommand);
            set.Bind(_phoneCountryCodeText).For("Click").To(m => m.SelectCountryCommand);

            set.Bind(_nextButton.Button).To(m => m.NextCommand);

            set.Bind(_nextButton).For(c => c.Text).To(vm => vm.NextTitle);
            set.Bind(_nextButton).For(v => v.IsLoading).To(m => m.IsLoading);

            set.Apply();
            #endregion

        }
        /// <summary>
        /// Invisible rather than Gone keeps the error line's space reserved, so the layout does not
        /// shift when a message appears or clears.
        /// </summary>
        void PhoneField_ValidationStateChanged(MaterialEditText sender, Core.Models.ValidationState validationState)
        {
            _phoneErrorText.Visibility = validationState == Core.Models.ValidationState.Invalid ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible;
        }
        void PhoneText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only the Go action submits, and other editor actions are ignored. The null checks
            // cover an event arriving before the view model or its command exists.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Go)
            {
                ViewModel?.NextCommand?.Execute();
            }
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Exceptions while detaching the handler, for example if the field was never found,
            // are logged instead of propagating out of OnDestroy.
            try
            {
                _phoneText.EditText.EditorAction -= PhoneText_EditorAction;
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex, null);
            }
        }

    }
}
