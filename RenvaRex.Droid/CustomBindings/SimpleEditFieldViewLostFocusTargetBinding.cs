/*
 * Runs a bound parameterless command every time a SimpleEditFieldView loses focus. Subscription to
 * FocusChange happens in the constructor, SetValue merely replaces the stored command, and Dispose
 * unsubscribes once.
 */
using Android.Views;
using Android.Widget;
using RenvaRex.Droid.Controls;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class SimpleEditFieldViewLostFocusTargetBinding : MvxTargetBinding<SimpleEditFieldView, IMvxCommand>
	{
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        /// <summary>
        /// Records that the handler is attached so Dispose unsubscribes it just once.
        /// </summary>
        private bool _subscribed;
        private IMvxCommand _command;

        public SimpleEditFieldViewLostFocusTargetBinding(SimpleEditFieldView target)
			: base(target)
		{
			_subscribed = true;
            target.FocusChange += Target_FocusChanged;
		}

        private void Target_FocusChanged(object sender, View.FocusChangeEventArgs e)
        {
            // FocusChange is raised on both gaining and losing focus; gaining, where HasFocus is
            // true, is ignored.
            if (e.HasFocus)
            {
                return;
            }
            
            // Nothing runs when no command is bound or CanExecute returns false.
            if (_command?.CanExecute() ?? false)
            {
                _command.Execute();
            }
        }

        protected override void SetValue(IMvxCommand value)
        {
            _command = value;
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            if (isDisposing && Target != null)
            {
                if (_subscribed)
                {
                    Target.FocusChange -= Target_FocusChanged;
                    _subscribed = false;
                }
            }
        }
    }
}
