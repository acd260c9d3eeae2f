/*
 * Turns a rating bar into a one-shot rating input: when a non-zero rating is picked, the bound
 * command runs with that rating and the bar is reset to zero. The constructor weakly subscribes to
 * RatingBarChange, SetValueImpl swaps the command and weakly tracks its CanExecuteChanged, and
 * RefreshEnabledState enables the bar only while CanExecute(null) is true.
 */
using System;
using System.Windows.Input;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.WeakSubscription;

namespace RenvaRex.Droid.CustomBindings
{
	public class RatingBarRateClickTargetBinding : MvxAndroidTargetBinding
	{
        #region Implementation

        private IDisposable _subscription;

        private IDisposable _canExecuteSubscription;

        private ICommand _command;

        private readonly EventHandler<EventArgs> _canExecuteEventHandler;

        #endregion

        #region Properties

        protected RatingBar RatingBar => (RatingBar)Target;

        public override Type TargetType => typeof(ICommand);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        #endregion

        #region Constructors

        public RatingBarRateClickTargetBinding(RatingBar target)
            : base(target)
        {
            _canExecuteEventHandler = OnCanExecuteChanged;

            // Weak subscription by event name, so the rating bar's event does not hold this
            // binding alive.
            _subscription = MvxWeakSubscriptionExtensions.WeakSubscribe<RatingBar, RatingBar.RatingBarChangeEventArgs>(RatingBar, nameof(RatingBar.RatingBarChange), RatingBar_RatingBarChange);
        }

        #endregion

        #region Implementation

        private void RatingBar_RatingBarChange(object sender, RatingBar.RatingBarChangeEventArgs e)
        {
            var ratingBar = Target as RatingBar;
            // A zero rating is ignored; this also absorbs the change event raised by the reset to
            // zero below.
            if (_command == null || ratingBar.Rating == 0.0f)
            {
                return;
            }

            // Here the rating itself is the parameter: picking 4 gives CanExecute(4.0f) and then
            // Execute(4.0f), while the enabled state is judged with a null parameter.
            if (!_command.CanExecute(ratingBar.Rating))
            {
                return;
            }

            _command.Execute(ratingBar.Rating);

            // Resetting lets the same rating be picked again as a new change; Android reports
            // programmatic rating changes to the listener too, so the handler is re-entered with 0
            // and returns at the zero check.
            ratingBar.Rating = 0.0f; // Normalization
        }

        protected override void SetValueImpl(object target, object value)
        {
            _canExecuteSubscription?.Dispose();
            _canExecuteSubscription = null;

            // A null or non-ICommand value leaves no command, so the bar is disabled.
            _command = value as ICommand;
            if (_command != null)
            {
                _canExecuteSubscription = MvxWeakSubscriptionExtensions.WeakSubscribe(_command, _canExecuteEventHandler);
            }

            RefreshEnabledState();
        }

        private void RefreshEnabledState()
        {
            var ratingBar = Target as RatingBar;
            if (ratingBar == null)
            {
                return;
            }

            bool canExecute = false;
            if (_command != null)
            {
                canExecute = _command.CanExecute(null);
            }

            ratingBar.Enabled = canExecute;
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            RefreshEnabledState();
        }

        #endregion

        #region MvxTargetBinding impl

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                _subscription?.Dispose();
                _subscription = null;
            }

            base.Dispose(isDisposing);
        }

        #endregion
    }
}
