/*
 * Binds a feed post that has one image and styles its description. A text-only post gets a font
 * size chosen from its length, a minimum height, centred text and up to ten lines. A touch
 * listener on the details view feeds every touch to a gesture detector. Its listener turns a
 * confirmed single tap into the show-details command and a double tap into a like. Because the
 * listener consumes every touch, the details view's own touch handling never runs.
 */
using System;
using Android.Views;
using Android.Runtime;
using RenvaRex.Core.Messages.Post;
using RenvaRex.Core.ViewModels.Post.Utils;
using RenvaRex.Core.Utilities;
using RenvaRex.Droid.Utilities.Extensions;
using Java.Lang;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Home.ViewHolders
{
    public class FeedPostSingleImageViewHolder : FeedPostWithImagesViewHolder
    {
        /// <summary>
        /// Resolved on first use, so holders whose items have images never touch the helper.
        /// </summary>
        private readonly LazyResolve<IGenericPostHelper> _genericPostHelper = new LazyResolve<IGenericPostHelper>();

        public FeedPostSingleImageViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
            // The single-tap action runs only after the double-tap timeout, so opening details
            // lags slightly behind the tap.
            PostDetailsView.SetOnTouchListener(new FeedPostDetailsOnTouchListener(PostDetailsView.Context,
                () => { ExecuteCommandOnItem(ShowPostDetailsCommand); },
                OnPostDetailsDoubleTap));
        }

        protected override void Bind()
        {
            // If the view or item has been disposed during binding, the exception is swallowed and
            // the styling stays as it was.
            try
            {
                base.Bind();

                // Only text-only posts measure their description. For example, a post with images
                // gets 0 here and the fixed size 14 below.
                var count = Item.IsTextOnly ? Item.PostDescription?.ToString()?.Length ?? 0 : 0;
                PostDetailsView.DescriptionFontSize = Item.IsTextOnly ? _genericPostHelper.Value.GetFontSizeFromCharCount(count) : 14;
                PostDetailsView.DescriptionMinHeight = Item.IsTextOnly ? _genericPostHelper.Value.MinDescriptionHeight.Dp() : 0;
                PostDetailsView.DescriptionGravity = Item.IsTextOnly ? GravityFlags.CenterVertical : GravityFlags.Top | GravityFlags.Start;
            }
            catch (System.ObjectDisposedException)
            {

            }
        }

        protected override int GetDescriptionMaxLines()
        {
            // Text-only posts allow up to 10 description lines. Posts with images keep the base
            // limit.
            return Item.IsTextOnly ? 10 : base.GetDescriptionMaxLines();
        }

        public void OnPostDetailsDoubleTap()
        {
            // Only a text-only post that is not yet liked reacts, so a double tap on a liked post
            // does nothing. The animation starts before the command runs.
            if (Item.IsTextOnly && !Item.Liked)
            {
                PostDetailsView.LikeAnimatedView.Show();
                LikeCommand?.Execute(DataContext);
            }
        }
    }


    public class FeedPostDetailsOnTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        private readonly GestureDetector _gestureDetector;

        public FeedPostDetailsOnTouchListener(Android.Content.Context context, Action singleTapAction, Action doubleTapAction)
        {
            var gestureListener = new FeedPostDetailsGestureDetectorListener(singleTapAction, doubleTapAction);
            // The cast selects the GestureDetector constructor that takes a gesture listener.
            _gestureDetector = new GestureDetector(context, (GestureDetector.IOnGestureListener)gestureListener); 
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            _gestureDetector.OnTouchEvent(e);
            // Returning true claims the down event, so later moves and ups still arrive. Without
            // them the detector could not recognise taps or double taps.
            return true;
        }
    }

    public class FeedPostDetailsGestureDetectorListener : GestureDetector.SimpleOnGestureListener
    {
        private readonly Action _singleTapAction;
        private readonly Action _doubleTapAction;

        public FeedPostDetailsGestureDetectorListener(Action singleTapAction, Action doubleTapAction)
        {
            _singleTapAction = singleTapAction;
            _doubleTapAction = doubleTapAction;
        }

        /// <summary>
        /// Fires only when no second tap follows within the double-tap timeout.
        /// </summary>
        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            _singleTapAction?.Invoke();
            return true;
        }

        /// <summary>
        /// Fires on the second tap's down event, and the single-tap action is then skipped.
        /// </summary>
        public override bool OnDoubleTap(MotionEvent e)
        {
            _doubleTapAction?.Invoke();
            return true;
        }

    }
}
