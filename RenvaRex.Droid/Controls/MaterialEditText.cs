using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.Models;

namespace RenvaRex.Droid.Controls
{
    /// <summary>
    /// A text field with a spinner while its value is being checked and an icon for its validation
    /// state. Focus changes are those of the inner EditText.
    /// </summary>
    public class MaterialEditText : LinearLayout
    {
        private EditText _editText;
        private ProgressBar _progressBar;
        private ImageView _validationIcon;
        private ValidationState _validationState;
        private bool _isLoading;
        private int _maxLength;

        public event Action<MaterialEditText, ValidationState> ValidationStateChanged;

        public event Action<MaterialEditText, string> TextChanged;

        /// <summary>
        /// The inner field's focus changes; the field itself takes the focus, not this layout.
        /// </summary>
        public new event EventHandler<FocusChangeEventArgs> FocusChange
        {
            add => _editText.FocusChange += value;
            remove => _editText.FocusChange -= value;
        }

        public EditText EditText => _editText;

        public string Text
        {
            get => _editText.Text;
            set
            {
                // The same text leaves the field and its cursor alone.
                if (_editText.Text != (value ?? string.Empty))
                {
                    _editText.Text = value;
                }
            }
        }

        public string Hint
        {
            get => _editText.Hint;
            set => _editText.Hint = value;
        }

        public InputTypes InputType
        {
            get => _editText.InputType;
            set => _editText.InputType = value;
        }

        public int MaxLength
        {
            get => _maxLength;
            set
            {
                _maxLength = value;
                _editText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
            }
        }

        /// <summary>
        /// Valid shows a check mark and Invalid an error mark; each change is raised through
        /// ValidationStateChanged.
        /// </summary>
        public ValidationState ValidationState
        {
            get => _validationState;
            set
            {
                if (_validationState == value)
                {
                    return;
                }

                _validationState = value;
                UpdateIndicators();
                ValidationStateChanged?.Invoke(this, value);
            }
        }

        /// <summary>
        /// While loading the spinner takes the validation icon's place.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                UpdateIndicators();
            }
        }

        public MaterialEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MaterialEditText(Context context) : this(context, null)
        {
        }

        public MaterialEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Horizontal;
            LayoutInflater.From(context).Inflate(Resource.Layout.view_material_edit_text, this, true);

            _editText = FindViewById<EditText>(Resource.Id.materialEditText_editText);
            _progressBar = FindViewById<ProgressBar>(Resource.Id.materialEditText_progress);
            _validationIcon = FindViewById<ImageView>(Resource.Id.materialEditText_validationIcon);

            _editText.TextChanged += (sender, e) => TextChanged?.Invoke(this, _editText.Text);
            UpdateIndicators();
        }

        /// <summary>
        /// Gives the inner field the focus.
        /// </summary>
        public void Focus()
        {
            _editText.RequestFocus();
        }

        private void UpdateIndicators()
        {
            _progressBar.Visibility = _isLoading ? ViewStates.Visible : ViewStates.Gone;

            if (_isLoading || _validationState == ValidationState.NotEvaluated)
            {
                _validationIcon.Visibility = ViewStates.Gone;
                return;
            }

            _validationIcon.SetImageResource(_validationState == ValidationState.Valid
                ? Resource.Drawable.ic_validation_valid
                : Resource.Drawable.ic_validation_invalid);
            _validationIcon.Visibility = ViewStates.Visible;
        }
    }
}
