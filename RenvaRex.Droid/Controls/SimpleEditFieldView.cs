/*
 * Inflates view_simple_edit_field into a vertical layout and wraps the EditText found in it. Text
 * reads and writes pass to that EditText, and each change of its text is raised again with the
 * full current text.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace RenvaRex.Droid.Controls
{
    /// <summary>
    /// A plain text field. Text changes are raised through TextChanged and focus changes
    /// are those of the inner EditText.
    /// </summary>
    public class SimpleEditFieldView : LinearLayout
    {
        private EditText _editText;

        public event Action<SimpleEditFieldView, string> TextChanged;

        /// <summary>
        /// Hides the layout's own FocusChange, so subscribers hear the inner field's focus and not
        /// the layout's.
        /// </summary>
        public new event EventHandler<FocusChangeEventArgs> FocusChange
        {
            add => _editText.FocusChange += value;
            remove => _editText.FocusChange -= value;
        }

        public string Text
        {
            get => _editText.Text;
            set
            {
                // Null counts as empty, and equal text is not written again, so no change is
                // raised.
                if (_editText.Text != (value ?? string.Empty))
                {
                    _editText.Text = value;
                }
            }
        }

        public SimpleEditFieldView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SimpleEditFieldView(Context context) : this(context, null)
        {
        }

        public SimpleEditFieldView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            // Attaching to this layout makes the inflated field a child, which FindViewById below
            // needs.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_simple_edit_field, this, true);

            _editText = FindViewById<EditText>(Resource.Id.simpleEditField_editText);
            _editText.TextChanged += (sender, e) => TextChanged?.Invoke(this, _editText.Text);
        }
    }
}
