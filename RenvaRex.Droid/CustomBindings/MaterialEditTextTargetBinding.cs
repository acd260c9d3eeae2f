/*
 * Two-way text binding for MaterialEditText: incoming strings are written to Text, and after
 * SubscribeToEvents each TextChanged notification reads Text back from the view and sends it to
 * the source. Dispose detaches the handler when one was attached.
 */
using RenvaRex.Droid.Controls;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class MaterialEditTextTargetBinding : MvxPropertyInfoTargetBinding<MaterialEditText>
	{
		public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        private bool _subscribed;

		public MaterialEditTextTargetBinding(object target, System.Reflection.PropertyInfo targetPropertyInfo)
			: base(target, targetPropertyInfo)
		{			
		}

        protected override void SetValueImpl(object target, object value)
        {
            var view = target as MaterialEditText;
            if (view == null)
                return;            
			
			// The as-cast turns a non-string value into null instead of throwing.
			view.Text = value as string;
        }

        public override void SubscribeToEvents()
        {
            var view = View;
            // With no view, no handler is attached and _subscribed stays false, so Dispose will
            // not try to remove one.
            if (view == null)
                return;
	
			_subscribed = true;
			view.TextChanged += HandleTextChanged;            
        }

        private void HandleTextChanged(MaterialEditText sender, string e)
        {
            var view = View;
            if (view == null)
                return;

            // The string passed with the event is ignored; the view's Text is read instead.
            FireValueChanged(view.Text);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            var view = View;
            if (isDisposing && view != null)
            {
                if (_subscribed)
                {
                    view.TextChanged -= HandleTextChanged;
                    _subscribed = false;
                }
            }
        }
	}
}
