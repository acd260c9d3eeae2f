/*
 * Runs registration step 2, where the user picks a username. OnViewModelSet themes and inflates
 * the screen, sets up the username field, and binds it, the header's back control and the next
 * button to RegistrationUsernameViewModel. The activity also acts as its own text watcher to turn
 * typed spaces into underscores. It subscribes to the view model's shake interaction so it can
 * jiggle the field on request.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using RenvaRex.Core;
using RenvaRex.Core.Models;
using RenvaRex.Core.ViewModels.Registration;
using RenvaRex.Droid.Brands;
using RenvaRex.Droid.Controls;
using RenvaRex.Droid.Views.Registration.Controls;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using System;

namespace RenvaRex.Droid.Views.Registration
{
    [Activity(Label = "RegistrationUsernameView", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class RegistrationUsernameView : RegistrationStepBaseView<RegistrationUsernameViewModel>, ITextWatcher
    {
        #region Design

        TextView _usernameErrorText;

        #region Name

        MaterialEditText _usernameText;
        IDisposable _subscriptionShakeUsernameInteraction;
        IMvxInteraction _shakeUsernameInteraction;
        /// <summary>
        /// Bound from the view model. Each new value first disposes the previous subscription, so
        /// an old interaction no longer triggers a shake. WeakSubscribe keeps the subscription from
        /// holding the view alive, and a null value simply leaves no subscription.
        /// </summary>
        public IMvxInteraction ShakeUsernameInteraction
        {
            get => _shakeUsernameInteraction;
            set
            {
                _subscriptionShakeUsernameInteraction?.Dispose();
                _shakeUsernameInteraction = value;
                _subscriptionShakeUsernameInteraction = _shakeUsernameInteraction?.WeakSubscribe(ShakeUsername);
            }
        }
        void ShakeUsername(object sender, EventArgs e)
        {
            // Offsets the field horizontally by up to 10 pixels. CycleInterpolator(7) turns the
            // 500 ms run into seven left-right swings of about 71 ms each, ending back at the
            // starting position.
            TranslateAnimation shake = new TranslateAnimation(0, 10, 0, 0);
            shake.Duration = 500;
            shake.Interpolator = new CycleInterpolator(7);
            _usernameText.StartAnimation(shake);

        }
        #endregion

        #endregion
        /// <summary>
        /// Shown by the base class in the registration header.
        /// </summary>
        protected override int StepNumber
        {
            get { return 2; }
        }
        protected override string StepTitle
        {
            get { return "Create a username"; }
        }

        protected override void OnViewModelSet()
        {
            // The order is theme, then layout, then the base call. The base looks up
            // registrationHeader, so the layout must already be inflated.
            int theme = Mvx.IoCProvider.Resolve<IBrandable>().LoginProcessTheme;
            SetTheme(theme);
            SetContentView(Resource.Layout.view_registration_username);
            base.OnViewModelSet();

            _usernameText = FindViewById<MaterialEditText>(Resource.Id.usernameText);
            _usernameText.Hint = "Username";
            _usernameText.ValidationStateChanged += UsernameNameField_ValidationStateChanged;
            _usernameText.EditText.EditorAction += Username_EditorAction;
            _usernameText.TextChanged += UsernameText_TextChanged;
            // Registers this activity as a watcher alongside the TextChanged handler. Its
            // OnTextChanged does the space replacement.
            _usernameText.EditText.AddTextChangedListener(this);
            _usernameText.MaxLength = 50;
            _usernameErrorText = FindViewById<TextView>(Resource.Id.usernameErrorText);
            if (string.IsNullOrEmpty(ViewModel.Username))
            {
                _usernameText.Focus();
            }

            // This is the same header the base class fills. Here only its Back control is needed,
            // for the back command binding.
            RegistrationHeaderView header = FindViewById<RegistrationHeaderView>(Resource.Id.registrationHeader);
            var mainButton = FindViewById<MainButton>(Resource.Id.NextButton);

            // Overrides the AdjustPan mode from the Activity attribute, so the window resizes
            // around the keyboard instead of panning.
            Window.SetSoftInputMode(SoftInput.AdjustResize);

            #region Binding
            var set = this.CreateBindingSet<RegistrationUsernameView, RegistrationUsernameViewModel>();

            set.Bind(_usernameText).For(v => v.Text).To(m => m.Username);
            set.Bind(_usernameText).For(v => v.ValidationState).To(m => m.UsernameValidationState);
            set.Bind(_usernameText).For(v => v.IsLoading).To(m => m.UsernameIsLoading);
            set.Bind(_usernameErrorText).To(m => m.UsernameValidationMessage);

            set.Bind(header.Back).For("Click").To(m => m.BackCommand);
            set.Bind(mainButton.Button).To(m => m.NextCommand);
            // Hands the view model's interaction to the setter above, which wires it to
            // ShakeUsername.
            set.Bind(this).For(v => v.ShakeUsernameInteraction).To(m => m.ShakeUsernameInteraction);

            set.Apply();
            #endregion
        }
        void UsernameText_TextChanged(MaterialEditText arg1, string arg2)
        {

        }
        void Username_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only the Go key submits, and other editor actions are ignored. The null checks skip
            // the call if the view model or its command is not yet set.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Go)
            {
                ViewModel?.NextCommand?.Execute();
            }
        }
        void UsernameNameField_ValidationStateChanged(MaterialEditText sender, ValidationState validationState)
        {
            _usernameErrorText.Visibility = validationState == ValidationState.Invalid ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Failures while detaching handlers are logged rather than thrown out of OnDestroy.
            try
            {
                _usernameText.EditText.EditorAction -= Username_EditorAction;
                _usernameText.TextChanged -= UsernameText_TextChanged;
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex, null);
            }
        }

        #region ITextWatcher

        public void AfterTextChanged(IEditable s)
        {

        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {

        }

        /// <summary>
        /// Checks the whole text, not just the inserted range. Setting Text fires this method
        /// again, but the second pass finds no spaces and stops. For example, typing a space after
        /// "ab" gives start 2, the text becomes "ab_", and the caret goes to 3, just after the
        /// underscore. Without SetSelection, replacing the text would reset the caret.
        /// </summary>
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            if (_usernameText.EditText.Text.Contains(" "))
            {
                _usernameText.EditText.Text = _usernameText.EditText.Text.Replace(" ", "_");
                _usernameText.EditText.SetSelection(start + 1);
            }
        }
        #endregion
 
    }
}
