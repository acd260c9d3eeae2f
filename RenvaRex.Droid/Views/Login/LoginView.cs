/*
 * Shows the sign-in screen with a brand-specific theme, username and password fields, and a login
 * button bound to LoginViewModel's LoginCommand and IsLoading. Initial focus goes to the first
 * empty field. The keyboard's Done key on the password field runs the login command when it can
 * execute. A layout listener scrolls the form back into view when the login button drops out of
 * sight, for example when the window resizes for the soft keyboard. Tapping the logo five times
 * sends the in-memory log, and activity results for two request codes are handed to the platform
 * password manager.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using RenvaRex.Core.Utilities;
using RenvaRex.Droid.Controls;
using RenvaRex.Droid.Utilities.Extensions;
using RenvaRex.Core.Services;
using RenvaRex.Droid.Brands;
using RenvaRex.Droid.Utilities.Auth;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using RenvaRex.Core;
using RenvaRex.Core.Resources;
using RenvaRex.Core.ViewModels.Login;

namespace RenvaRex.Droid.Views.Login
{
    [Activity(Label = "LoginView", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class LoginView : BaseView<LoginViewModel>
    {
        private LazyResolve<IUserInteraction> _userInteraction = new LazyResolve<IUserInteraction>();
        /// <summary>
        /// Counts logo taps toward the fifth tap that sends the log.
        /// </summary>
        private int _logoClickCount = 0;
        private MainButton _loginButton;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The theme comes from the registered IBrandable and is applied before SetContentView
            // so the inflated layout picks it up.
            var theme = Mvx.IoCProvider.Resolve<IBrandable>().LoginProcessTheme;
            SetTheme(theme);
            SetContentView(Resource.Layout.LoginView);
            //Added the below part https://stackoverflow.com/a/19908298
            var scrollView = FindViewById<ScrollView>(Resource.Id.scroll_view);
            var loginButton = FindViewById<MainButton>(Resource.Id.login_button_layout);
            var logo = FindViewById<ImageView>(Resource.Id.renvarex_desc_logo_image);
            logo.Click += Logo_Click;
            var userNameField = FindViewById<MaterialEditText>(Resource.Id.input_email);
            userNameField.Hint = Strings.EmailOrUsername;
            userNameField.InputType = InputTypes.ClassText | InputTypes.TextVariationEmailAddress;

            var passwordField = FindViewById<MaterialEditText>(Resource.Id.input_password);
            passwordField.Hint = Strings.Password;
            passwordField.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;

            // With no username yet, or no view model, the username field gets focus; otherwise the
            // user lands straight in the password field.
            if (string.IsNullOrEmpty(ViewModel?.Username))
            {
                userNameField.Focus();
            }
            else
            {
                passwordField.Focus();
            }
            
            passwordField.EditText.EditorAction += (sender, e) =>
            {
                // Done only logs in when the command exists and CanExecute allows it, so pressing
                // it on a form the command rejects does nothing.
                if (e.ActionId == ImeAction.Done && ViewModel.LoginCommand != null && ViewModel.LoginCommand.CanExecute())
                {
                    ViewModel.LoginCommand.Execute();
                }
            };
            
            scrollView.LayoutChange += (object o, View.LayoutChangeEventArgs args) =>
            {
                // This runs on every layout change, including resizes caused by AdjustResize. If
                // the extension reports the login button out of view, the form scrolls to the
                // username field's top offset.
                if (!scrollView.IsViewVisible(loginButton))
                {
                    scrollView.SmoothScrollTo(0, userNameField.Top);
                }
            };
            _loginButton = FindViewById<MainButton>(Resource.Id.login_button_layout);
            var bindingSet = this.CreateBindingSet<LoginView, LoginViewModel>();
            bindingSet.Bind(_loginButton.Button).To(m => m.LoginCommand);
            bindingSet.Bind(_loginButton).For(v=>v.IsLoading).To(m=>m.IsLoading);
            bindingSet.Apply();
        }

        private void Logo_Click(object sender, EventArgs e)
        {
            _logoClickCount++;
            // For example, taps one through four only increment the count; the fifth sends the log
            // and resets it to 0, so the tenth tap sends again.
            if (_logoClickCount == 5)
            {
                InMemoryLog.Send();
                _logoClickCount = 0;
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);
                // Request code 1000000 goes to the credential selection handler and 1000001 to the
                // save handler; any other code only reaches the base class. Exceptions are logged
                // instead of escaping this callback.
                if (requestCode == 1000000)
                {
                    PlatformPasswordManager.Instance.OnSelectCredentialsPromptResult(resultCode, data);
                }
                else if (requestCode == 1000001)
                {
                    PlatformPasswordManager.Instance.OnSaveCredentialsPromptResult(resultCode, data);
                }
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
    }
}
