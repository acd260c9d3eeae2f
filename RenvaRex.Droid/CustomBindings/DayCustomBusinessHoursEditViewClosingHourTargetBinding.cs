/*
 * Two-way binding for a day editor's closing hour. Writes from the view model go through
 * SetValueImpl into the view's ClosingHour; once the binding framework calls SubscribeToEvents,
 * each ClosingHourChanged event reads the property back and pushes it to the source with
 * FireValueChanged. Dispose removes the handler only if it was attached.
 */
using System;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class DayCustomBusinessHoursEditViewClosingHourTargetBinding : MvxPropertyInfoTargetBinding<Views.FAPages.Controls.DayCustomBusinessHoursEditView>
	{
		public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        private bool _subscribed;

		public DayCustomBusinessHoursEditViewClosingHourTargetBinding(object target, System.Reflection.PropertyInfo targetPropertyInfo)
			: base(target, targetPropertyInfo)
		{			
		}

        protected override void SetValueImpl(object target, object value)
        {
            var view = target as Views.FAPages.Controls.DayCustomBusinessHoursEditView;
            if (view == null)
                return;            
			
			// Null clears the hour; a boxed TimeSpan unboxes into the nullable, and a value of any
			// other type throws InvalidCastException.
			view.ClosingHour = (TimeSpan?)value;
        }

        public override void SubscribeToEvents()
        {
            var view = View;
            if (view == null)
                return;
	
			_subscribed = true;
			view.ClosingHourChanged += HandleClosingHourChanged;            
        }

        private void HandleClosingHourChanged(object sender, EventArgs e)
        {
            var view = View;
            if (view == null)
                return;

            // The event arguments carry no value, so the current hour is taken from the view
            // itself.
            FireValueChanged(view.ClosingHour);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            var view = View;
            if (isDisposing && view != null)
            {
                if (_subscribed)
                {
                    view.ClosingHourChanged -= HandleClosingHourChanged;
                    _subscribed = false;
                }
            }
        }
	}
}
