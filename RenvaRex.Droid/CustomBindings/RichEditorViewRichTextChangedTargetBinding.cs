/*
 * Two-way binding of a rich editor's RichText. SetValueImpl hands incoming values to the view, and
 * after SubscribeToEvents every RichTextChanged event reads the view's RichText and pushes it to
 * the source through FireValueChanged; Dispose removes the handler when it was attached.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Droid.Controls.RichEditor;
using RenvaRex.Droid.Controls.RichEditor.Utils;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class RichEditorViewRichTextChangedTargetBinding : MvxPropertyInfoTargetBinding<RichEditorView>
	{
		public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        private bool _subscribed;

		public RichEditorViewRichTextChangedTargetBinding(object target, System.Reflection.PropertyInfo targetPropertyInfo)
			: base(target, targetPropertyInfo)
		{			
		}

        protected override void SetValueImpl(object target, object value)
        {
            var view = target as RichEditorView;
            if (view == null)
                return;            
			
			// A value that is not RichText becomes null rather than throwing.
			view.RichText = value as Core.Models.Text.RichText;
        }

        public override void SubscribeToEvents()
        {
            var view = View;
            // Without a view, nothing is attached and _subscribed stays false, so Dispose skips
            // the removal.
            if (view == null)
                return;
	
			_subscribed = true;
			view.RichTextChanged += HandleTextChanged;            
        }

        private void HandleTextChanged(object sender, RichTextChangedEventArgs e)
        {
            var view = View;
            if (view == null)
                return;

            // The event arguments are not used; the current content is taken from the view.
            FireValueChanged(view.RichText);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            var view = View;
            if (isDisposing && view != null)
            {
                if (_subscribed)
                {
                    view.RichTextChanged -= HandleTextChanged;
                    _subscribed = false;
                }
            }
        }
	}
}
