/*
 * Executes a bound parameterless command whenever a MaterialEditText loses focus. The constructor
 * attaches the FocusChange handler, SetValue just stores the latest command, and Dispose removes
 * the handler a single time.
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
	public class MaterialEditTextLostFocusTargetBinding : MvxTargetBinding<MaterialEditText, IMvxCommand>
	{
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        /// <summary>
        /// Stays true until Dispose detaches the handler, which guards against removing it twice.
        /// </summary>
        private bool _subscribed;
        private IMvxCommand _command;

        public MaterialEditTextLostFocusTargetBinding(MaterialEditText target)
			: base(target)
		{
			_subscribed = true;
            target.FocusChange += Target_FocusChanged;
		}

        private void Target_FocusChanged(object sender, View.FocusChangeEventArgs e)
        {
            // The same event reports focus gained and focus lost; only the loss, where HasFocus is
            // false, goes on.
            if (e.HasFocus)
            {
                return;
            }
            
            // A missing command or a false CanExecute skips execution.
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
