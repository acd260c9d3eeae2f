/*
 * Collects a user's first and last name as step 1 of registration and shows links to legal
 * documents. When the view model is set, the screen applies the brand theme, inflates its layout,
 * wires the name fields and their error labels, builds clickable spans in the terms text, focuses
 * the first empty name, and then applies the data bindings. Validation runs through view model
 * commands when a field loses focus. The resulting state flows back to the field, whose
 * state-change events show or hide the matching error label. Pressing Done on the last name runs
 * the same next command as the button.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Text.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using RenvaRex.Core;
using RenvaRex.Core.Models;
using RenvaRex.Core.Resources;
using RenvaRex.Core.ViewModels.Registration;
using RenvaRex.Droid.Brands;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Controls;
using RenvaRex.Droid.Views.Registration.Controls;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using Spans = Android.Text.SpanTypes;

namespace RenvaRex.Droid.Views.Registration
{
    /// <summary>
    /// The attribute declares pan mode for the soft keyboard, but OnViewModelSet switches the
    /// window to resize mode at runtime.
    /// </summary>
    [Activity(Label = "RegistrationNameView",
        Theme = "@style/MyTheme",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustPan)]
    public class RegistrationView : RegistrationStepBaseView<RegistrationViewModel>
    {
        /// <summary>
        /// Error labels beneath each name field. Their text comes from the view model and their
        /// visibility from the field's validation state.
        /// </summary>
        private TextView _firstNameErrorText;
        private TextView _lastNameErrorText;

        private MaterialEditText _firstNameText;
        private MaterialEditText _lastNameText;

        protected override int StepNumber => 1;

        protected override string StepTitle => Strings.WhatsYourNameQuestionMark;

        /// <summary>
        /// The theme is set before SetContentView so the inflated layout picks up the brand's login
        /// styling. The base call comes only after the layout is in place.
        /// </summary>
        protected override void OnViewModelSet()
        {
            var brandable = Mvx.IoCProvider.Resolve<IBrandable>();

            var theme = brandable.LoginProcessTheme;
            SetTheme(theme);

            SetContentView(Resource.Layout.view_registration_name);
            base.OnViewModelSet();

            _firstNameText = FindViewById<MaterialEditText>(Resource.Id.registration_name_first_text);
            _firstNameText.Hint = Strings.FirstName;
            // Both name fields take capitalized text and are capped at 50 characters.
            _firstNameText.InputType = InputTypes.TextVariationVisiblePassword | InputTypes.TextFlagCapSentences | InputTypes.ClassText;
            _firstNameText.ValidationStateChanged += FirstNameField_ValidationStateChanged;
            _firstNameText.MaxLength = 50;
            _firstNameErrorText = FindViewById<TextView>(Resource.Id.registration_name_first_error);

            _lastNameText = FindViewById<MaterialEditText>(Resource.Id.registration_name_last_text);
            _lastNameText.Hint = Strings.LastName;
            _lastNameText.InputType = InputTypes.TextVariationVisiblePassword | InputTypes.TextFlagCapSentences | InputTypes.ClassText;
            // Only the last name field listens for the keyboard action, so Done there submits the
            // step.
            _lastNameText.EditText.EditorAction += LastNameText_EditorAction;
            _lastNameText.ValidationStateChanged += LastNameField_ValidationStateChanged;
            _lastNameText.MaxLength = 50;
            _lastNameErrorText = FindViewById<TextView>(Resource.Id.registration_name_last_error);

            RegistrationHeaderView registrationHeader = FindViewById<RegistrationHeaderView>(Resource.Id.registration_header);

            MainButton next = FindViewById<MainButton>(Resource.Id.registration_name_next);

            // Replaces the AdjustPan mode from the activity attribute for this window.
            Window.SetSoftInputMode(SoftInput.AdjustResize);

            SetSpannableTermsAndConditions();

            // Focus goes to the first empty field. If both names are already filled, no field is
            // focused; if only the last name is missing, focus lands there.
            if (string.IsNullOrEmpty(ViewModel.FirstName))
            {
                _firstNameText.Focus();
            }
            else if (string.IsNullOrEmpty(ViewModel.LastName))
            {
                _lastNameText.Focus();
            }

            var set = this.CreateBindingSet<RegistrationView, RegistrationViewModel>();

            set.Bind(_firstNameText).For(v => v.Text).To(m => m.FirstName);
            set.Bind(_firstNameText).For(v => v.ValidationState).To(m => m.FirstNameValidationState);
            // The custom LostFocus event runs the view model's validation command each time the
            // user leaves the field.
            set.Bind(_firstNameText).For("LostFocus").To(vm => vm.ValidateFirstNameCommand);
            set.Bind(_firstNameErrorText).To(m => m.FirstNameValidationMessage);

            set.Bind(_lastNameText).For(v => v.Text).To(m => m.LastName);
            set.Bind(_lastNameText).For(v => v.ValidationState).To(m => m.LastNameValidationState);
            set.Bind(_lastNameText).For("LostFocus").To(vm => vm.ValidateLastNameCommand);
            set.Bind(_lastNameErrorText).To(m => m.LastNameValidationMessage);

            set.Bind(registrationHeader.Back).For("Click").To(m => m.BackCommand);
            // Binds the inner button's default click to NextCommand, the same command the keyboard
            // Done action runs.
            set.Bind(next.Button).To(m => m.NextCommand);

            set.Apply();
        }

        void LastNameText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Other editor actions are ignored. The null checks keep a late action from throwing
            // when the view model or command is absent.
            if (e.ActionId == ImeAction.Done)
                ViewModel?.NextCommand?.Execute();
        }

        /// <summary>
        /// Splits the layout's terms text into three clickable regions using fixed character
        /// offsets, so the offsets only line up while that text keeps its current wording and
        /// length. The third region runs from offset 91 to one character before the end of the
        /// text. Each span shares the same bold font and primary color and forwards its click to a
        /// view model command.
        /// </summary>
        private void SetSpannableTermsAndConditions()
        {
            TextView spannableTermsAndPrivacy = FindViewById<TextView>(Resource.Id.registration_bottom_terms);
            // LinkMovementMethod is needed for clickable spans in a TextView to receive taps.
            spannableTermsAndPrivacy.MovementMethod = LinkMovementMethod.Instance;
            SpannableString copyrightSpanString = new SpannableString(spannableTermsAndPrivacy.Text);

            var pFont = ResourcesCompat.GetFont(this, Resource.Font.metropolis_bold);
            Android.Graphics.Color spannableColor = new Color(ContextCompat.GetColor(this, Resource.Color.FA_Primary_Main));
            FAClickableSpan copyrightSpan = new FAClickableSpan(spannableColor, pFont);
            copyrightSpan.Click += CopyrightSpan_Click;
            FAClickableSpan privacyPolicySpan = new FAClickableSpan(spannableColor, pFont);
            privacyPolicySpan.Click += PrivacyPolicySpan_Click;
            FAClickableSpan termsAndConditionsSpan = new FAClickableSpan(spannableColor, pFont);
            termsAndConditionsSpan.Click += TermsAndConditionsSpan_Click;

            // ExclusiveExclusive keeps a span from growing when text is inserted at its edges.
            copyrightSpanString.SetSpan(copyrightSpan, 54, 71, Spans.ExclusiveExclusive);
            copyrightSpanString.SetSpan(privacyPolicySpan, 72, 87, Spans.ExclusiveExclusive);
            copyrightSpanString.SetSpan(termsAndConditionsSpan, 91, spannableTermsAndPrivacy.Text.Length - 1, Spans.ExclusiveExclusive);

            spannableTermsAndPrivacy.TextFormatted = copyrightSpanString;
        }

        private void TermsAndConditionsSpan_Click()
        {
            ViewModel.TermsOfServiceCommand.Execute();
        }

        private void PrivacyPolicySpan_Click()
        {
            ViewModel.PrivacyPolicyCommand.Execute();
        }

        private void CopyrightSpan_Click()
        {
            ViewModel.CopyrightPolicyCommand.Execute();
        }

        private void FirstNameField_ValidationStateChanged(MaterialEditText sender, ValidationState validationState)
        {
            // Invisible rather than Gone keeps the label's space reserved, so the layout doesn't
            // shift as errors appear and disappear.
            _firstNameErrorText.Visibility = validationState == ValidationState.Invalid ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible;
        }

        private void LastNameField_ValidationStateChanged(MaterialEditText sender, ValidationState validationState)
        {
            _lastNameErrorText.Visibility = validationState == ValidationState.Invalid ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible;
        }

        /// <summary>
        /// Base teardown runs first. Any failure while removing the Done handler is logged and
        /// swallowed so destruction still completes.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            try
            {
                _lastNameText.EditText.EditorAction -= LastNameText_EditorAction;
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
    }
}
