/*
 * Executes a bound parameterless command each time an EditText loses focus. The FocusChange
 * handler is attached in the constructor, SetValue only swaps the command, and Dispose detaches
 * the handler once.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class EditFieldLostFocusTargetBinding : MvxTargetBinding<EditText, IMvxCommand>
	{
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        /// <summary>
        /// Tracks whether the handler is still attached so Dispose removes it only once.
        /// </summary>
        private bool _subscribed;
        private IMvxCommand _command;

        public EditFieldLostFocusTargetBinding(EditText target)
			: base(target)
		{
			_subscribed = true;
            target.FocusChange += Target_FocusChanged;
		}

        private void Target_FocusChanged(object sender, View.FocusChangeEventArgs e)
        {
            // FocusChange fires both when focus arrives and when it leaves; HasFocus true means it
            // arrived, and that case is ignored.
            if (e.HasFocus)
            {
                return;
            }
            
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
