/*
 * Shows an entity's picture inside a bordered, nested-container layout, with an optional remove
 * button, a count badge and a text overlay. Initialize inflates the layout into this view, caches
 * its children and builds a MediaLoader on the image view. The public properties then store their
 * values and push them to those children. Rounded corners depend on measured widths, so they are
 * set up from layout callbacks: once for the image stack after the first layout, and for the badge
 * each time it becomes visible.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Droid.Utilities.Images;
using RenvaRex.Droid.Utilities.Outlines;
using Java.Lang;

namespace RenvaRex.Droid.Controls
{
    public class EntityAvatarView : ConstraintLayout, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private Media _image;
        private int _count;
        private string _textOverlay;
        private int _placeholderResource;
        private bool _showRemoveButton;
        private bool _isRecommendation;
        private bool _isVIP;
        private bool _isRead;
        private EntityType _entityType;
        /// <summary>
        /// These colors are nullable so that "never set" differs from a chosen color; while one is
        /// null its Update method leaves the layout's own background in place and the getter
        /// reports Transparent.
        /// </summary>
        private Color? _borderColor;
        private Color? _countColor;
        private Color? _textOverlayColor;
        /// <summary>
        /// Set once SetupRoundedCorners has applied the outlines, so later calls return early;
        /// RoundedPercentage clears it to force a rebuild.
        /// </summary>
        private bool _cornersSetup;

        private ImageView _imageView;
        private View _imageViewContainer;
        private View _imageViewInnerContainer;
        private ImageView _removeButton;
        private FrameLayout _countBadgeContainer;
        private TextView _countBadgeView;
        private FrameLayout _textOverlayContainer;
        private TextView _textOverlayView;

        private MediaLoader _entityImageLoader;

        /// <summary>
        /// The runtime uses this constructor when it wraps an existing Java object; it does not
        /// call Initialize, so the cached child views and the loader stay null.
        /// </summary>
        public EntityAvatarView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public EntityAvatarView(Context context)
            : base(context)
        {
            Initialize();
        }

        public EntityAvatarView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        public EntityAvatarView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public Media Image
        {
            get => _image;
            set
            {
                // The loader was built on _imageView in Initialize, so assigning Image here is
                // what drives the displayed picture.
                _image = value;
                _entityImageLoader.Image = value;
            }
        }

        public int Count
        {
            get => _count;
            set
            {
                _count = value;
                if (_countBadgeView != null)
                {
                    _countBadgeView.Text = value.ToString();
                }
                // Any value of 0 or less hides the badge: Count = 3 writes "3" and shows it, while
                // Count = 0 writes "0" but collapses the container.
                UpdateCountVisibility();
            }
        }

        public string TextOverlay
        {
            get => _textOverlay;
            set
            {
                _textOverlay = value;
                if (_textOverlayView != null)
                {
                    // Null is shown as empty text, and the overlay is hidden in that case because
                    // its visibility follows IsNullOrEmpty on the stored field.
                    _textOverlayView.Text = value ?? string.Empty;
                }
                UpdateTextOverlayVisibility();
            }
        }

        public int PlaceholderResource
        {
            get => _placeholderResource;
            set
            {
                _placeholderResource = value;
                // Zero or negative values are stored but not passed on, so the loader keeps its
                // current placeholders; a positive resource id is used for both the no-image and
                // the error placeholder.
                if (_entityImageLoader != null && value > 0)
                {
                    new MediaLoader.Updater(_entityImageLoader).SetNoImagePlaceholder(value);
                    new MediaLoader.Updater(_entityImageLoader).SetErrImagePlaceholder(value);
                }
            }
        }

        public bool ShowRemoveButton
        {
            get => _showRemoveButton;
            set
            {
                _showRemoveButton = value;
                if (_removeButton != null)
                {
                    // Gone rather than Invisible, so the hidden button takes no space in the
                    // layout.
                    _removeButton.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        public Color BorderColor
        {
            // Returns Transparent when no color was ever assigned, even though the container then
            // shows whatever background the layout gives it.
            get => _borderColor ?? Color.Transparent;
            set
            {
                _borderColor = value;
                UpdateBorderColor();
            }
        }

        public Color CountColor
        {
            get => _countColor ?? Color.Transparent;
            set
            {
                _countColor = value;
                UpdateCountColor();
            }
        }

        public Color TextOverlayColor
        {
            get => _textOverlayColor ?? Color.Transparent;
            set
            {
                _textOverlayColor = value;
                UpdateTextOverlayColor();
            }
        }

        private float _roundedPercentage = 1.0f;

        public float RoundedPercentage
        {
            get => _roundedPercentage;
            set
            {
                _roundedPercentage = value;
                // Clearing the flag lets SetupRoundedCorners run again; if the view is not laid
                // out yet (Width 0), it returns early and the first-layout callback applies the
                // new percentage.
                _cornersSetup = false;
                SetupRoundedCorners();
            }
        }

        /// <summary>
        /// Handlers are attached directly to the remove button's Click event.
        /// </summary>
        public event EventHandler RemoveButtonClick
        {
            add => _removeButton.Click += value;
            remove => _removeButton.Click -= value;
        }

        private void Initialize()
        {
            // Uses the theme's selectableItemBackground drawable so the whole item shows the
            // standard touch feedback.
            Background = Context.ObtainStyledAttributes(new[] { Android.Resource.Attribute.SelectableItemBackground }).GetDrawable(0);

            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // attachToRoot is true, so the inflated children become children of this view and the
            // FindViewById calls below resolve against it.
            inflater.Inflate(RenvaRex.Droid.Resource.Layout.UI_View_EntityItem, this, true);

            _imageView = FindViewById<ImageView>(RenvaRex.Droid.Resource.Id.entityAvatarView_imageView);
            _imageViewContainer = FindViewById<View>(RenvaRex.Droid.Resource.Id.entityAvatarView_imageView_container);
            _imageViewInnerContainer = FindViewById<View>(RenvaRex.Droid.Resource.Id.entityAvatarView_imageView_innerContainer);
            _removeButton = FindViewById<ImageView>(RenvaRex.Droid.Resource.Id.entityAvatarView_removeButton);

            _countBadgeContainer = FindViewById<FrameLayout>(RenvaRex.Droid.Resource.Id.entityAvatarView_pictureCountExtension_container);
            _countBadgeView = FindViewById<TextView>(RenvaRex.Droid.Resource.Id.entityAvatarView_pictureCountExtension);

            _textOverlayContainer = FindViewById<FrameLayout>(RenvaRex.Droid.Resource.Id.entityAvatarView_textOverlay_container);
            _textOverlayView = FindViewById<TextView>(RenvaRex.Droid.Resource.Id.entityAvatarView_textOverlay);

            // The loader is tied to _imageView here; after this, Image and the placeholder setters
            // only talk to the loader.
            _entityImageLoader = new MediaLoader.Builder()
                .SetImageView(_imageView)
                .Create();

            // Hide badge by default until count > 0
            if (_countBadgeContainer != null)
            {
                _countBadgeContainer.Visibility = ViewStates.Gone;
            }

            // Hide text overlay by default until set
            if (_textOverlayContainer != null)
            {
                _textOverlayContainer.Visibility = ViewStates.Gone;
            }

            UpdateVisibility();

            // Corner radii need measured widths, so their setup waits for the first global layout
            // pass.
            ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        public void OnGlobalLayout()
        {
            // Unregistering first makes this a one-shot callback; later layouts do not reapply the
            // corners unless RoundedPercentage is set.
            ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            SetupRoundedCorners();
        }

        private void UpdateVisibility()
        {
        }

        private void UpdateCountVisibility()
        {
            if (_countBadgeContainer != null)
            {
                var shouldShowBadge = _count > 0;
                _countBadgeContainer.Visibility = shouldShowBadge ? ViewStates.Visible : ViewStates.Gone;

                if (shouldShowBadge)
                {
                    // Post defers the check until after the visibility change has gone through a
                    // layout pass, when the badge's width may be known.
                    _countBadgeContainer.Post(() =>
                    {
                        if (_countBadgeContainer.Width > 0)
                        {
                            SetupCountBadgeCorners();
                        }
                        else
                        {
                            // If the badge is still unmeasured, a separate one-shot listener
                            // applies the corners on the next layout instead.
                            _countBadgeContainer.ViewTreeObserver.AddOnGlobalLayoutListener(new CountBadgeLayoutListener(this));
                        }
                    });
                }
            }
        }

        private void UpdateTextOverlayVisibility()
        {
            if (_textOverlayContainer != null)
            {
                var shouldShowOverlay = !string.IsNullOrEmpty(_textOverlay);
                _textOverlayContainer.Visibility = shouldShowOverlay ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private void UpdateBorderColor()
        {
            if (_imageViewContainer != null && _borderColor.HasValue)
            {
                _imageViewContainer.SetBackgroundColor(_borderColor.Value);
            }
        }

        private void UpdateCountColor()
        {
            if (_countBadgeView != null && _countColor.HasValue)
            {
                _countBadgeView.SetBackgroundColor(_countColor.Value);
            }
        }

        private void UpdateTextOverlayColor()
        {
            if (_textOverlayColor.HasValue)
            {
                _textOverlayView.SetBackgroundColor(_textOverlayColor.Value);
            }
        }

        private void UpdatePlaceholder()
        {
            if (_entityImageLoader != null)
            {
                var placeholderResource = _entityType == EntityType.FishSpecies
                    ? RenvaRex.Droid.Resource.Drawable.ph_fish
                    : RenvaRex.Droid.Resource.Drawable.loading_image;

                new MediaLoader.Updater(_entityImageLoader).SetNoImagePlaceholder(placeholderResource);
                new MediaLoader.Updater(_entityImageLoader).SetErrImagePlaceholder(placeholderResource);
            }
        }

        private void SetupRoundedCorners()
        {
            // Returns without setting the flag when the view is unmeasured or any view in the
            // image stack is missing, so a later call can still succeed.
            if (Width == 0 || _cornersSetup || _imageViewContainer == null || _imageViewInnerContainer == null || _imageView == null)
            {
                return;
            }

            // The radius is half the container width scaled by RoundedPercentage: a width of 100
            // with 1.0 gives 50 (a circle), and with 0.5 gives 25.
            var imageViewCornerRadius = (_imageViewContainer.Width / 2.0f) * _roundedPercentage;
            var imageViewContainerPadding = _imageViewContainer.PaddingLeft;
            var imageViewInnerContainerPadding = _imageViewInnerContainer.PaddingLeft;

            _imageViewContainer.OutlineProvider = new RoundedOutlineProvider(imageViewCornerRadius);
            _imageViewContainer.ClipToOutline = true;

            // Each nested view's radius is reduced by the padding around it so the curves stay
            // concentric; with radius 50, container padding 4 and inner padding 2, the inner
            // container gets 46 and the image gets 44.
            _imageViewInnerContainer.OutlineProvider = new RoundedOutlineProvider(imageViewCornerRadius - imageViewContainerPadding);
            _imageViewInnerContainer.ClipToOutline = true;

            _imageView.OutlineProvider = new RoundedOutlineProvider(imageViewCornerRadius - imageViewContainerPadding - imageViewInnerContainerPadding);
            _imageView.ClipToOutline = true;

            if (_textOverlayContainer != null && _textOverlayView != null)
            {
                // The overlay uses a fixed dimension resource rather than the avatar width, and
                // its text view subtracts the inner image container's padding, not the overlay
                // container's own.
                var textOverlayRadius = Resources.GetDimensionPixelSize(Resource.Dimension.UI_Resource_Radius_Medium);
                _textOverlayContainer.OutlineProvider = new RoundedOutlineProvider(textOverlayRadius);
                _textOverlayContainer.ClipToOutline = true;

                _textOverlayView.OutlineProvider = new RoundedOutlineProvider(textOverlayRadius - imageViewInnerContainerPadding);
                _textOverlayView.ClipToOutline = true;
            }

            _cornersSetup = true;
        }

        private void SetupCountBadgeCorners()
        {
            // Width must be positive because the radius comes from it; a badge 24 px wide gets
            // radius 12, and its text view gets 12 minus the container's left padding.
            if (_countBadgeContainer != null && _countBadgeView != null && _countBadgeContainer.Width > 0)
            {
                var countBadgeContainerPadding = _countBadgeContainer.PaddingLeft;
                var countBadgeRadius = _countBadgeContainer.Width / 2.0f;

                _countBadgeContainer.OutlineProvider = new RoundedOutlineProvider(countBadgeRadius);
                _countBadgeContainer.ClipToOutline = true;

                _countBadgeView.OutlineProvider = new RoundedOutlineProvider(countBadgeRadius - countBadgeContainerPadding);
                _countBadgeView.ClipToOutline = true;
            }
        }

        /// <summary>
        /// This is a separate Java.Lang.Object listener because the outer view already uses its own
        /// IOnGlobalLayoutListener for the image corners, and the badge needs a distinct
        /// registration on the badge's observer.
        /// </summary>
        private class CountBadgeLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
        {
            private readonly EntityAvatarView _view;

            public CountBadgeLayoutListener(EntityAvatarView view)
            {
                _view = view;
            }

            public void OnGlobalLayout()
            {
                _view.SetupCountBadgeCorners();
                // The listener is removed after its first callback, so each registration tries the
                // corners once, even if the width is still zero.
                _view._countBadgeContainer.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            }
        }
    }
}
