/*
 * Wraps a TextView in a chain of decorators where an assigned text travels inward until the
 * innermost decorator writes it to the TextView. Reads skip the chain and always come straight
 * from the TextView.
 */
using Android.Widget;
using Java.Lang;

namespace RenvaRex.Droid.Controls.Decorators
{
    public abstract class BaseTextViewDecorator : Java.Lang.Object
    {
        protected readonly TextView _textView;
        protected readonly BaseTextViewDecorator _decorator;

        public BaseTextViewDecorator(TextView textView) : this(textView, null)
        {
        }

        public BaseTextViewDecorator(TextView textView, BaseTextViewDecorator decorator)
        {
            _textView = textView;
            this._decorator = decorator;
        }

        public virtual string Text
        {
            get => _textView.Text;

            set
            {
                // Forwarding goes through the inner decorator's virtual setter, so any override
                // further in still sees the value before the TextView does.
                if (_decorator == null)
                    _textView.Text = value;
                else
                    _decorator.Text = value;
            }
        }

        public virtual ICharSequence TextFormatted
        {
            get => _textView.TextFormatted;

            set
            {
                if (_decorator == null)
                    _textView.TextFormatted = value;
                else
                    _decorator.TextFormatted = value;
            }
        }
    }
}
