/*
 * Two-way binding of a tag editor's tag list: SetValueImpl pushes a list from the view model into
 * the view's Tags, and after SubscribeToEvents each TagsChanged event forwards the tag list it
 * carries back to the source. Dispose detaches the handler if it was attached.
 */
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;
using System.Collections.Generic;
using RenvaRex.Droid.Controls.Groups;

namespace RenvaRex.Droid.CustomBindings
{
	public class HorizontalTagsEditViewTagsTargetBinding : MvxPropertyInfoTargetBinding<HorizontalTagsEditView>
	{
		public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        private bool _subscribed;

		public HorizontalTagsEditViewTagsTargetBinding(object target, System.Reflection.PropertyInfo targetPropertyInfo)
			: base(target, targetPropertyInfo)
		{			
		}

        protected override void SetValueImpl(object target, object value)
        {
            var view = target as HorizontalTagsEditView;
            if (view == null)
                return;            
			
			// Null passes through as null; a value that is not an IEnumerable<string> throws
			// InvalidCastException.
			view.Tags = (IEnumerable<string>)value;
        }

        public override void SubscribeToEvents()
        {
            var view = View;
            if (view == null)
                return;
	
			_subscribed = true;
			view.TagsChanged += View_TagsChanged;            
        }

        private void View_TagsChanged(object sender, HorizontalTagsEditView.TagsChangedEventArgs e)
        {
            // The tags come from the event arguments rather than being read back from the view, so
            // no view lookup is needed here.
            FireValueChanged(e.Tags);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            var view = View;
            if (isDisposing && view != null)
            {
                if (_subscribed)
                {
                    view.TagsChanged -= View_TagsChanged;
                    _subscribed = false;
                }
            }
        }
	}
}
