/*
 * Two-way binding of a map carousel's position: the view model sets CarouselPosition through
 * SetValueImpl, and once SubscribeToEvents has run, each CarouselPositionChanged event reads the
 * position back and hands it to FireValueChanged. Dispose removes the handler if it was added.
 */
using RenvaRex.Droid.Controls.Maps;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class MapItemsCarouselViewPositionTargetBinding : MvxPropertyInfoTargetBinding<MapItemsCarouselView>
	{
		public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        /// <summary>
        /// Set when the handler is attached and cleared when Dispose detaches it.
        /// </summary>
        private bool _subscribed;

		public MapItemsCarouselViewPositionTargetBinding(object target, System.Reflection.PropertyInfo targetPropertyInfo)
			: base(target, targetPropertyInfo)
		{			
		}

        protected override void SetValueImpl(object target, object value)
        {
            var view = target as MapItemsCarouselView;
            if (view == null)
                return;
			
			// Unboxing requires an int: null throws NullReferenceException and any other type
			// throws InvalidCastException.
			view.CarouselPosition = (int)value;
        }

        public override void SubscribeToEvents()
        {
            var view = View;
            if (view == null)
                return;
	
			_subscribed = true;
			view.CarouselPositionChanged += HandleCarouselPositionChanged;            
        }

        private void HandleCarouselPositionChanged(MapItemsCarouselView sender, int e)
        {
            var view = View;
            if (view == null)
                return;

            // The int carried by the event is not used; the view's property is read instead.
            FireValueChanged(view.CarouselPosition);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            var view = View;
            if (isDisposing && view != null)
            {
                if (_subscribed)
                {
                    view.CarouselPositionChanged -= HandleCarouselPositionChanged;
                    _subscribed = false;
                }
            }
        }
	}
}
