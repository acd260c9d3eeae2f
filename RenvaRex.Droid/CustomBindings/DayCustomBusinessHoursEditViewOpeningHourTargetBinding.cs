/*
 * Two-way binding for a day editor's opening hour: SetValueImpl writes incoming values into
 * OpeningHour, and after SubscribeToEvents has attached the handler, every OpeningHourChanged
 * event reads the hour back from the view and sends it to the source through FireValueChanged.
 * Dispose detaches the handler when one was attached.
 */
using System;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class DayCustomBusinessHoursEditViewOpeningHourTargetBinding : MvxPropertyInfoTargetBinding<Views.FAPages.Controls.DayCustomBusinessHoursEditView>
	{
		public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        private bool _subscribed;

		public DayCustomBusinessHoursEditViewOpeningHourTargetBinding(object target, System.Reflection.PropertyInfo targetPropertyInfo)
			: base(target, targetPropertyInfo)
		{			
		}

        protected override void SetValueImpl(object target, object value)
        {
            var view = target as Views.FAPages.Controls.DayCustomBusinessHoursEditView;
            if (view == null)
                return;            
			
			// Null clears the hour; a boxed TimeSpan unboxes into the nullable, and any other type
			// throws InvalidCastException.
			view.OpeningHour = (TimeSpan?)value;
        }

        public override void SubscribeToEvents()
        {
            var view = View;
            if (view == null)
                return;
	
			_subscribed = true;
			view.OpeningHourChanged += HandleOpeningHourChanged;            
        }

        private void HandleOpeningHourChanged(object sender, EventArgs e)
        {
            var view = View;
            if (view == null)
                return;

            // The plain EventArgs hold no hour, so the value is read back from the view.
            FireValueChanged(view.OpeningHour);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            var view = View;
            if (isDisposing && view != null)
            {
                if (_subscribed)
                {
                    view.OpeningHourChanged -= HandleOpeningHourChanged;
                    _subscribed = false;
                }
            }
        }
	}
}
