/*
 * One-way command binding for a view's click that also records the clicked view in a shared pop-up
 * context. The constructor weakly subscribes to Click; SetValueImpl swaps the command and weakly
 * subscribes to its CanExecuteChanged; RefreshEnabledState mirrors CanExecute(null) onto the
 * view's Enabled flag. On click the view is stored in the context's Control before the command
 * runs, so code reached from the command can read which view was clicked.
 */
using System;
using System.Windows.Input;
using Android.Views;
using RenvaRex.Core.Utilities;
using RenvaRex.Droid.Utilities;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.WeakSubscription;

namespace RenvaRex.Droid.CustomBindings
{
	public class MvxViewClickWithPopUpContextAwareBinding : MvxAndroidTargetBinding
	{
        #region Implementation

        private ICommand _command;

        private IDisposable _clickSubscription;

        private IDisposable _canExecuteSubscription;

        /// <summary>
        /// Created once in the constructor and reused for every command's CanExecuteChanged
        /// subscription.
        /// </summary>
        private readonly EventHandler<EventArgs> _canExecuteEventHandler;

        #endregion

        #region Properties

        protected View View => (View)Target;

        private readonly LazyResolve<IMvxPopUpContext> _popUpContext = new LazyResolve<IMvxPopUpContext>();

        #endregion

        #region Constructors

        public MvxViewClickWithPopUpContextAwareBinding(View view)
            : base(view)
        {
            _canExecuteEventHandler = OnCanExecuteChanged;

            // Weak subscription by event name, so the view's Click event does not keep this
            // binding alive; disposing the returned object unsubscribes.
            _clickSubscription = MvxWeakSubscriptionExtensions.WeakSubscribe<View>(view, "Click", ViewOnClick);
        }

        #endregion

        #region Implementation

        private void ViewOnClick(object sender, EventArgs args)
        {
            if (_command == null)
            {
                return;
            }

            // Re-checked on each click even though the enabled state already tracks CanExecute,
            // since the command may change between refreshes.
            if (!_command.CanExecute(null))
            {
                return;
            }

            // Must come before Execute: the context has to point at this view while the command
            // runs.
            _popUpContext.Value.Control = View;
            
            _command.Execute(null);
        }

        protected override void SetValueImpl(object target, object value)
        {
            // Drops the old command's subscription first so a replaced command can no longer
            // toggle the view.
            _canExecuteSubscription?.Dispose();
            _canExecuteSubscription = null;

            _command = value as ICommand;
            if (_command != null)
            {
                _canExecuteSubscription = MvxWeakSubscriptionExtensions.WeakSubscribe(_command, _canExecuteEventHandler);
            }

            // With no command, or a value that is not an ICommand, the view ends up disabled.
            RefreshEnabledState();
        }

        private void RefreshEnabledState()
        {
            var view = View;
            if (view == null)
            {
                return;
            }

            bool canExecute = false;
            if (_command != null)
            {
                canExecute = _command.CanExecute(null);
            }

            view.Enabled = canExecute;
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            RefreshEnabledState();
        }

        #endregion

        #region MvxTargetBinding impl

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override Type TargetType => typeof(ICommand);

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                // Both subscriptions are ended before the base dispose so no click or
                // CanExecuteChanged reaches a disposed binding.
                _clickSubscription?.Dispose();
                _clickSubscription = null;

                _canExecuteSubscription?.Dispose();
                _canExecuteSubscription = null;
            }

            base.Dispose(isDisposing);
        }

        #endregion
    }
}
