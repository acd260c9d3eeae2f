/*
 * Drives a password-reset screen. It inflates a layout with one email field, a send button and a
 * back button, then binds them to ForgotViewModel so the field's text, validation state and
 * loading spinner follow the view model and the buttons run its commands. The field's own
 * ValidationStateChanged event shows or hides the error text. The keyboard's Done key runs the
 * same send command as the button. The editor-action handler attached in OnViewModelSet is
 * detached again in OnDestroy.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using RenvaRex.Core;
using RenvaRex.Core.Models;
using RenvaRex.Droid.Controls;
using RenvaRex.Core.ViewModels.Login;
using MvvmCross.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Login
{
    [Activity(Label = "ForgotView", Theme = "@style/MyTheme", WindowSoftInputMode = SoftInput.AdjustResize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ForgotView : BaseView<ForgotViewModel>
    {
        private TextView _emailErrorText;
        private MaterialEditText _emailText;
        private MainButton _sendButton;
        private ImageView _backButton;

        protected override void OnViewModelSet()
        {
            // The layout is set before any FindViewById call below, because those calls look up
            // views in the inflated content.
            SetContentView(Resource.Layout.ForgotView);
            base.OnViewModelSet();
           
            _emailText = FindViewById<MaterialEditText>(Resource.Id.forgot_email_input);
            _emailText.Hint = "Email address";
            _emailText.ValidationStateChanged += EmailField_ValidationStateChanged;
            _emailText.InputType = InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
            _emailText.MaxLength = 60;
            _emailErrorText = FindViewById<TextView>(Resource.Id.forgot_email_input_error_text);
            
            // Focus goes to the email field only when the view model has no email yet; a prefilled
            // address leaves focus where it is.
            if (string.IsNullOrEmpty(ViewModel.Email))
            {
                _emailText.Focus();
            }
            _sendButton = FindViewById<MainButton>(Resource.Id.forgot_view_send_button);
            _backButton = FindViewById<ImageView>(Resource.Id.back_button);
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            _emailText.EditText.EditorAction += EmailText_EditorAction;
            var bindingSet = this.CreateBindingSet<ForgotView, ForgotViewModel>();
            bindingSet.Bind(_emailText).For(v=>v.Text).To(m=>m.Email);
            bindingSet.Bind(_emailText).For(v=>v.ValidationState).To(m=>m.EmailValidationState);
            bindingSet.Bind(_emailText).For(v=>v.IsLoading).To(m=>m.EmailIsLoading);
            // With no For here, the message is bound to the TextView's default binding property.
            bindingSet.Bind(_emailErrorText).To(m => m.EmailValidationMessage);
            bindingSet.Bind(_backButton).For("Click").To(m=>m.BackCommand);
            bindingSet.Bind(_sendButton.Button).To(m=>m.SendCommand);
            bindingSet.Bind(_sendButton).For(v=>v.IsLoading).To(m=>m.IsLoading);
            bindingSet.Apply();
        }

        private void EmailField_ValidationStateChanged(MaterialEditText sender, ValidationState validationState)
        {
            // Invisible rather than Gone keeps the error text's space in the layout, so the views
            // below do not shift when a message appears or clears.
            _emailErrorText.Visibility = validationState == ValidationState.Invalid ? ViewStates.Visible : ViewStates.Invisible;
        }

        private void EmailText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                // The null-conditional calls make this a no-op if the view model or the command is
                // not set; CanExecute is not consulted before Execute.
                ViewModel?.SendCommand?.Execute();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Any exception while detaching is logged and not rethrown, so teardown carries on
            // after base.OnDestroy.
            try
            {
                _emailText.EditText.EditorAction -= EmailText_EditorAction;
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
    }
}
