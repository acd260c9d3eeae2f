/*
 * Shows an avatar icon over a background filled with the avatar's colour, with icon and background
 * clipped to a rounded outline. Setting Avatar passes its icon to a MediaLoader bound to the inner
 * ImageView and then repaints the background. A change of size recomputes the icon's padding and
 * the outline radius. Each constructor calls Initialize, so the image view and loader exist before
 * Avatar can be set.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using AndroidX.Core.Content;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Maps.Data;
using RenvaRex.Droid.Utilities.Images;
using RenvaRex.Droid.Utilities.Outlines;
using System;
using static Android.Content.Res.Resources;

namespace RenvaRex.Droid.Views.Maps.Controls
{
    public class MapModeAvatarView : FrameLayout
    {
        ImageView _avatarImage;

        MediaLoader _mediaLoader;

        MapModeAvatarViewModel _avatar;
        public MapModeAvatarViewModel Avatar
        {
            get => _avatar;
            set
            {
                _avatar = value;
                _mediaLoader.Image = _avatar?.Icon;
                UpdateColor();
            }
        }

        public MapModeAvatarView(Context context) : base(context)
        {
            Initialize();
        }

        public MapModeAvatarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public MapModeAvatarView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        void Initialize()
        {
            _avatarImage = new ImageView(Context)
            {
                LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent)
            };
            _avatarImage.SetScaleType(ImageView.ScaleType.FitCenter);
            // Tints the icon with the background_primary colour resource, read through the
            // application context.
            _avatarImage.ImageTintList = ColorStateList.ValueOf(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.background_primary)));
            this.AddView(_avatarImage);

            _mediaLoader = new MediaLoader.Builder()
                .SetImageView(_avatarImage)
                .Create();
            // With clipping on, the rounded outline from UpdateOutline trims both the coloured
            // background and the icon.
            ClipToOutline = true;
        }

        void UpdateColor()
        {
            // With a null avatar the background keeps its last colour and is not reset.
            if (_avatar is not null)
            {
                // No alpha is passed, so the Color(r, g, b) constructor yields a fully opaque
                // colour.
                SetBackgroundColor(new Color(((FAColorResolved)_avatar.Color).R, ((FAColorResolved)_avatar.Color).G, ((FAColorResolved)_avatar.Color).B));
            }
        }

        /// <summary>
        /// These hold the last size handled, so padding and outline are rebuilt only when the size
        /// actually differs.
        /// </summary>
        int _previousWidth;
        int _previousHeight;

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            if (w == _previousWidth && h == _previousHeight)
            {
                return;
            }

            _previousWidth = w;
            _previousHeight = h;

            // Padding is 15% of the larger side on every edge. For example, a 100×80 view gets 15
            // px of padding, leaving the icon 70×50.
            var padding = (int)(Math.Max(w, h) * 0.15);
            _avatarImage.SetPadding(padding, padding, padding, padding);

            UpdateOutline();
        }

        private void UpdateOutline()
        {
            // The radius is 35% of the height, so a 100 px tall view gets 35 px corners. A new
            // provider is installed because each provider keeps its radius fixed.
            var corner = (float)(Height * 0.7 / 2.0);
            OutlineProvider = new RoundedOutlineProvider(corner);
        }
    }
}
