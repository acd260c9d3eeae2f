/*
 * Inflates a vertical panel of image, title, text and two buttons, and keeps each part's
 * visibility in step with its content. Every text setter goes through SetText, which hides a view
 * whose text is null or empty, so a button without a title disappears. ImageName, ImageSize and
 * Mode each redraw the picture through UpdateImage, where an explicit name wins over the mode's
 * fallback icon. Button taps read the command properties at click time, so commands can be bound
 * or replaced after construction.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Droid.Utilities.Extensions;

namespace RenvaRex.Droid.Controls
{
    /// <summary>
    /// An inline message panel: image, title, text and up to two buttons. A button shows only
    /// while it has a title, and a tap runs its command when the command can execute.
    /// </summary>
    public class ActionMessageView : LinearLayout
    {
        private TextView _titleView;
        private TextView _messageView;
        private RoundImageView _imageView;
        private Button _mainButton;
        private Button _secondButton;
        /// <summary>
        /// The three image inputs are kept here because UpdateImage recomputes the picture from all
        /// of them whenever any one changes.
        /// </summary>
        private string _imageName;
        private AMVImageSize _imageSize;
        private ImageStyle _imageStyle;
        private BootInlineMode _mode;

        public string Title
        {
            get => _titleView.Text;
            set => SetText(_titleView, value);
        }

        public string Message
        {
            get => _messageView.Text;
            set => SetText(_messageView, value);
        }

        public string ImageName
        {
            get => _imageName;
            set
            {
                _imageName = value;
                UpdateImage();
            }
        }

        public AMVImageSize ImageSize
        {
            get => _imageSize;
            set
            {
                _imageSize = value;
                UpdateImage();
            }
        }

        public ImageStyle ImageStyle
        {
            get => _imageStyle;
            set
            {
                _imageStyle = value;
                // Only Circle draws the image round; Invalidate redraws it with the new shape.
                _imageView.IsRound = value == ImageStyle.Circle;
                _imageView.Invalidate();
            }
        }

        /// <summary>
        /// An error or no-internet message with no image of its own shows the mode's image.
        /// </summary>
        public BootInlineMode Mode
        {
            get => _mode;
            set
            {
                _mode = value;
                UpdateImage();
            }
        }

        public ICommand MainButtonCommand { get; set; }

        public string MainButtonTitle
        {
            get => _mainButton.Text;
            set => SetText(_mainButton, value);
        }

        public ICommand SecondButtonCommand { get; set; }

        public string SecondButtonTitle
        {
            get => _secondButton.Text;
            set => SetText(_secondButton, value);
        }

        public ActionMessageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ActionMessageView(Context context) : this(context, null)
        {
        }

        public ActionMessageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            LayoutInflater.From(context).Inflate(Resource.Layout.view_action_message, this, true);

            _imageView = FindViewById<RoundImageView>(Resource.Id.actionMessage_image);
            _titleView = FindViewById<TextView>(Resource.Id.actionMessage_title);
            _messageView = FindViewById<TextView>(Resource.Id.actionMessage_text);
            _mainButton = FindViewById<Button>(Resource.Id.actionMessage_mainButton);
            _secondButton = FindViewById<Button>(Resource.Id.actionMessage_secondButton);

            // The handlers read the property on each tap, so a command set later is used; a null
            // command, or one that cannot execute, does nothing.
            _mainButton.Click += (sender, e) => Execute(MainButtonCommand);
            _secondButton.Click += (sender, e) => Execute(SecondButtonCommand);

            // Starting every text view blank hides all four until they get text; UpdateImage then
            // sizes or hides the image for the starting state.
            SetText(_titleView, null);
            SetText(_messageView, null);
            SetText(_mainButton, null);
            SetText(_secondButton, null);
            UpdateImage();
        }

        private static void SetText(TextView view, string text)
        {
            view.Text = text;
            // Null and empty text both collapse the view to Gone, so it takes no layout space.
            view.Visibility = string.IsNullOrEmpty(text) ? ViewStates.Gone : ViewStates.Visible;
        }

        private static void Execute(ICommand command)
        {
            if (command?.CanExecute(null) == true)
            {
                command.Execute(null);
            }
        }

        private void UpdateImage()
        {
            // A non-empty ImageName wins; otherwise Error or NoInternet mode gives its message
            // icon, and any other mode gives 0. For example, ImageName null with Mode NoInternet
            // shows ic_message_no_internet.
            var drawableId = !string.IsNullOrEmpty(_imageName) ? _imageName.ToDrawableId()
                : _mode == BootInlineMode.Error ? Resource.Drawable.ic_message_error
                : _mode == BootInlineMode.NoInternet ? Resource.Drawable.ic_message_no_internet
                : 0;

            // Zero means no image, which also happens if ToDrawableId returns 0 for a name.
            if (drawableId == 0)
            {
                _imageView.Visibility = ViewStates.Gone;
                return;
            }

            _imageView.SetImageResource(drawableId);
            // Large gives 120 dp, any other size 64 dp, converted by Dp2Pixel into a pixel size
            // used for both sides.
            var size = (_imageSize == AMVImageSize.Large ? 120 : 64).Dp2Pixel();
            // A view with no layout params yet gets square ones; existing params are reused, so
            // their other settings stay. Reassigning them makes Android lay the view out again
            // with the new size.
            var layoutParams = _imageView.LayoutParameters ?? new LayoutParams(size, size);
            layoutParams.Width = size;
            layoutParams.Height = size;
            _imageView.LayoutParameters = layoutParams;
            _imageView.Visibility = ViewStates.Visible;
        }
    }
}
