/*
 * Two-way text binding for SimpleEditFieldView: SetValueImpl writes incoming strings into Text,
 * and after SubscribeToEvents has attached the handler, each TextChanged notification reads Text
 * back and passes it to FireValueChanged. Dispose removes the handler if it was added.
 */
using RenvaRex.Droid.Controls;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class SimpleEditFieldViewTextTargetBinding : MvxPropertyInfoTargetBinding<SimpleEditFieldView>
	{
		public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        private bool _subscribed;

		public SimpleEditFieldViewTextTargetBinding(object target, System.Reflection.PropertyInfo targetPropertyInfo)
			: base(target, targetPropertyInfo)
		{			
		}

        protected override void SetValueImpl(object target, object value)
        {
            var view = target as SimpleEditFieldView;
            if (view == null)
                return;            
			
			// Non-string values, including null, reach the view as null through the as-cast.
			view.Text = value as string;
        }

        public override void SubscribeToEvents()
        {
            var view = View;
            // No view means no subscription, leaving _subscribed false so Dispose has nothing to
            // remove.
            if (view == null)
                return;
	
			_subscribed = true;
			view.TextChanged += HandleTextChanged;            
        }

        private void HandleTextChanged(SimpleEditFieldView sender, string e)
        {
            var view = View;
            if (view == null)
                return;

            // The string argument of the event is ignored in favour of the view's current Text.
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
