/*
 * Sets up the entry screen's three buttons: it loads the layout, gives each button its text from
 * string resources, and binds each button to its view model command, so a tap on login, forgotten
 * password or register runs that command.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using RenvaRex.Core.ViewModels.Entry;

namespace RenvaRex.Droid.Views.Entry
{
    /// <summary>
    /// The first screen of a signed-out user: sign in, forgotten password or register.
    /// </summary>
    [Activity(Label = "EntryView", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EntryView : BaseView<EntryViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be set before the FindViewById calls below, which find nothing
            // without it.
            SetContentView(Resource.Layout.EntryView);

            var loginButton = FindViewById<Button>(Resource.Id.entry_login_button);
            loginButton.Text = GetString(Resource.String.entry_login);
            var forgotPasswordButton = FindViewById<Button>(Resource.Id.entry_forgot_password_button);
            forgotPasswordButton.Text = GetString(Resource.String.entry_forgot_password);
            var registerButton = FindViewById<Button>(Resource.Id.entry_register_button);
            registerButton.Text = GetString(Resource.String.entry_register);

            // The bindings made on this set take effect only once Apply runs at the end.
            var bindingSet = this.CreateBindingSet<EntryView, EntryViewModel>();
            bindingSet.Bind(loginButton).To(m => m.LoginCommand);
            bindingSet.Bind(forgotPasswordButton).To(m => m.ForgotPasswordCommand);
            bindingSet.Bind(registerButton).To(m => m.RegisterCommand);
            bindingSet.Apply();
        }
    }
}
