/*
 * Wraps a Button and a ProgressBar inflated from a layout. Text and IsLoading share _text, so the
 * title survives a loading phase: setting IsLoading to true blanks and disables the button and
 * shows the spinner, and setting it to false brings back the last Text given, even one set while
 * loading.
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
    /// The screens' main action button. Views bind its command to Button; while IsLoading the
    /// button is disabled and its title gives way to a spinner.
    /// </summary>
    public class MainButton : FrameLayout
    {
        private Button _button;
        private ProgressBar _progressBar;
        private string _text;
        private bool _isLoading;

        /// <summary>
        /// Exposed so views can bind a command to the inner button.
        /// </summary>
        public Button Button => _button;

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                // While loading, the new title is only stored; IsLoading shows it when loading
                // ends.
                if (!_isLoading)
                {
                    _button.Text = value;
                }
            }
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                _button.Enabled = !value;
                // For example, with Text "Save", setting IsLoading true empties the title and
                // false puts "Save" back.
                _button.Text = value ? string.Empty : _text;
                _progressBar.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public MainButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MainButton(Context context) : this(context, null)
        {
        }

        public MainButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.view_main_button, this, true);

            _button = FindViewById<Button>(Resource.Id.mainButton_button);
            _progressBar = FindViewById<ProgressBar>(Resource.Id.mainButton_progress);
            // Starts from the layout's title, so ending a load before any Text is set restores
            // that title.
            _text = _button.Text;
            // Hidden at start to match _isLoading being false.
            _progressBar.Visibility = ViewStates.Gone;
        }
    }
}
