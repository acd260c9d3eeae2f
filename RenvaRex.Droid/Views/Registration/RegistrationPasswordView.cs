/*
 * Runs the password step of registration as an Android activity and reports its step number and
 * title to the shared step base view. After theming and inflating the layout, it sets up a masked
 * password field and looks up the three condition labels. It then binds the field, the back and
 * next controls, and three of its own boolean properties to the view model. Each property setter
 * strikes through its condition label when the view model reports that condition as met and clears
 * the strike-through when it is not. The keyboard's Next action runs the same NextCommand as the
 * button.
 */
using Android.Content.PM;
using Android.Graphics;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using RenvaRex.Core;
using RenvaRex.Core.ViewModels.Registration;
using RenvaRex.Droid.Controls;
using RenvaRex.Droid.Utilities.Auth;
using RenvaRex.Droid.Views.Registration.Controls;
using MvvmCross.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Registration
{
    [global::Android.App.Activity(Label = "RegistrationNameView", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class RegistrationPasswordView : RegistrationStepBaseView<RegistrationPasswordViewModel>
    {
        #region Fields

        private TextView _passwordConditionNumber, _passwordConditionAlphabetic, _passwordConditionLongEnough;
        private MaterialEditText _passwordText;

        #endregion

        #region Properties

        /// <summary>
        /// Each of the three condition properties stores its value, then sets or clears only the
        /// StrikeThruText bit with |= or &amp;= ~, so any other paint flags on the label are kept.
        /// </summary>
        private bool _isLongEnough;
        /// <summary>
        /// For example, a true value strikes through the length label and a later false value
        /// removes the strike-through. The setter reads _passwordConditionLongEnough, so it must
        /// not run before that label is found.
        /// </summary>
        public bool IsLongEnough
        {
            get => _isLongEnough;
            set
            {
                _isLongEnough = value;

                if (value)
                    _passwordConditionLongEnough.PaintFlags |= PaintFlags.StrikeThruText;
                else
                    _passwordConditionLongEnough.PaintFlags &= ~PaintFlags.StrikeThruText;
            }
        }

        private bool _includesNumber;
        public bool IncludesNumber
        {
            get => _includesNumber;
            set
            {
                _includesNumber = value;

                if (value)
                    _passwordConditionNumber.PaintFlags |= PaintFlags.StrikeThruText;
                else
                    _passwordConditionNumber.PaintFlags &= ~PaintFlags.StrikeThruText;
            }
        }

        private bool _includesAlphabetic;
        public bool IncludesAlphabetic
        {
            get => _includesAlphabetic;
            set
            {
                _includesAlphabetic = value;

                if (value)
                    _passwordConditionAlphabetic.PaintFlags |= PaintFlags.StrikeThruText;
                else
                    _passwordConditionAlphabetic.PaintFlags &= ~PaintFlags.StrikeThruText;
            }
        }

        #endregion

        protected override int StepNumber => 3;

        protected override string StepTitle => "Create a password";

        protected override void OnViewModelSet()
        {
            // The theme is set before SetContentView so the inflated views use the brand's login
            // theme.
            var brand = MvvmCross.Mvx.IoCProvider.Resolve<Droid.Brands.IBrandable>();
            SetTheme(brand.LoginProcessTheme);
            SetContentView(Resource.Layout.RegistrationPasswordView);

            base.OnViewModelSet();

            _passwordText = FindViewById<MaterialEditText>(Resource.Id.photo_creation_password);
            _passwordText.Hint = "Password";
            // The password variation makes the field mask its characters.
            _passwordText.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            _passwordText.EditText.EditorAction += PasswordText_EditorAction;

            // This caps input at 20 characters, and the view model's password never gets longer
            // than the field allows.
            _passwordText.MaxLength = 20;

            // Focus is requested only when there is no password yet in the view model.
            if (string.IsNullOrEmpty(ViewModel.Password))
            {
                _passwordText.Focus();
            }

            var headerView = FindViewById<RegistrationHeaderView>(Resource.Id.registrationHeader);
            var nextButton = FindViewById<MainButton>(Resource.Id.nextButton);
            // These labels are found before set.Apply, because applying the bindings runs the
            // property setters, and those setters would reach null labels if the lookups came
            // later.
            _passwordConditionNumber = FindViewById<TextView>(Resource.Id.passwordConditionNumber);
            _passwordConditionAlphabetic = FindViewById<TextView>(Resource.Id.passwordConditionAlphabetic);
            _passwordConditionLongEnough = FindViewById<TextView>(Resource.Id.passwordConditionLongEnough);

            // This overrides the AdjustPan mode declared on the activity with AdjustResize at
            // runtime.
            Window.SetSoftInputMode(SoftInput.AdjustResize);

            var set = this.CreateBindingSet<RegistrationPasswordView, RegistrationPasswordViewModel>();

            set.Bind(_passwordText)
                .For(v => v.Text)
                .To(m => m.Password);

            set.Bind(_passwordText)
                .For(v => v.ValidationState)
                .To(m => m.PasswordValidationState);

            //Events
            set.Bind(headerView.Back)
                .For("Click")
                .To(m => m.BackCommand);

            set.Bind(nextButton.Button)
                .To(m => m.NextCommand);


            // The activity itself is the binding target here, so view model changes reach the
            // label styling through the public properties above.
            set.Bind(this)
                .For(v => v.IncludesNumber)
                .To(m => m.IncludesNumber);

            set.Bind(this)
                .For(v => v.IncludesAlphabetic)
                .To(m => m.IncludesAlphabetic);

            set.Bind(this)
                .For(v => v.IsLongEnough)
                .To(m => m.IsLongEnough);


            // Bindings take effect only at Apply, which comes after every view lookup and event
            // hookup above.
            set.Apply();
        }

        /// <summary>
        /// Only the Next IME action submits, and the null-conditional calls make this a no-op
        /// without a view model or command.
        /// </summary>
        private void PasswordText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Next)
            {
                ViewModel?.NextCommand?.Execute();
            }
        }

        /// <summary>
        /// The base teardown runs first. The handler is then removed, and if _passwordText was
        /// never assigned, the resulting exception is logged instead of thrown.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                _passwordText.EditText.EditorAction -= PasswordText_EditorAction;
            }
            catch (System.Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
    }
}
