/*
 * Base layout for a post's media grid that turns touches on single media items into selection and
 * double-tap callbacks. Subclasses set MediaContainer, give each item a touch listener from
 * CreateFeedMediaItemOnTouchListener, and implement image updates and video playback. All those
 * touch listeners share one gesture detector and one gesture listener. Each touch first stamps its
 * item's index on the shared listener, which reports that index when a single tap is confirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Droid.Controls.Medias;

namespace RenvaRex.Droid.Controls.Post
{
    public abstract class PostImagesView : ConstraintLayout
    {
        public View MediaContainer { get; protected set; }
        public Action<int> SelectMedia { get; set; }
        public Action OnMediaDoubleTap { get; set; }

        protected FeedMediaItemGestureDetectorListener _feedMediaItemGestureDetectorListener;
        protected GestureDetector _feedMediaItemGestureDetector;

        public abstract event EventHandler<VideoStatusChangedEventArgs> PlayingStatusChanged;
        public abstract SimpleVideoView TopRightVideoView { get; }

        public abstract void PlayVideoIfAny();
        public abstract void UpdateImages(IList<Media> medias, int cellWidth);

        public PostImagesView(Context context)
            : base(context)
        {
            Initialize();
        }

        public PostImagesView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize(attrs);
        }

        public PostImagesView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize(attrs);
        }

        /// <summary>
        /// Builds the one detector and listener shared by every item's touch listener; attrs is not
        /// read here.
        /// </summary>
        private void Initialize(IAttributeSet attrs = null)
        {
            _feedMediaItemGestureDetectorListener = new FeedMediaItemGestureDetectorListener(i => TriggerSelectMedia(i), () => TiggerOnMediaDoubleTap());
            _feedMediaItemGestureDetector = new GestureDetector(this.Context, _feedMediaItemGestureDetectorListener);
        }

        private void TiggerOnMediaDoubleTap()
        {
            OnMediaDoubleTap?.Invoke();
        }

        protected void TriggerSelectMedia(int i)
        {
            SelectMedia?.Invoke(i);
        }

        /// <summary>
        /// MediaContainer must already be set by a subclass and have layout parameters; assigning
        /// them back lets the view take the new height.
        /// </summary>
        protected void SetImageContainerHeight(int pixelHeight)
        {
            var imageContainerLayoutParams = MediaContainer.LayoutParameters;
            imageContainerLayoutParams.Height = pixelHeight;
            this.MediaContainer.LayoutParameters = imageContainerLayoutParams;
        }

        /// <summary>
        /// Returns 0 for a null list and also when none of the first maxCount items is a video,
        /// since FirstOrDefault gives 0 for int. With image, image, video: maxCount 2 gives 0,
        /// maxCount 3 gives 2.
        /// </summary>
        protected int GetFirstVideoIndex(IList<Media> medias, int maxCount)
        {
            if (medias == null)
            {
                return 0;
            }

            var videoIndex = medias.Take(maxCount)
                .Select((m, i) => (m, i))
                .Where(c => c.Item1?.IsVideo == true)
                .Select(c => c.Item2)
                .FirstOrDefault();

            return videoIndex;
        }

        protected FeedMediaItemOnTouchListener CreateFeedMediaItemOnTouchListener(int imageIndex)
        {
            return new FeedMediaItemOnTouchListener(imageIndex, _feedMediaItemGestureDetector, _feedMediaItemGestureDetectorListener);
        }
    }

    public class FeedMediaItemOnTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        private readonly int _imageIndex;
        private readonly GestureDetector _gestureDetector;
        private readonly FeedMediaItemGestureDetectorListener _feedMediaItemGestureDetectorListener;

        public FeedMediaItemOnTouchListener(int imageIndex, GestureDetector gestureDetector, FeedMediaItemGestureDetectorListener feedMediaItemGestureDetectorListener)
        {
            this._imageIndex = imageIndex;
            _gestureDetector = gestureDetector;
            _feedMediaItemGestureDetectorListener = feedMediaItemGestureDetectorListener;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // The shared listener reports whichever index was set last, so it is set before the
            // event reaches the detector.
            _feedMediaItemGestureDetectorListener.ImageIndex = _imageIndex;
            _gestureDetector.OnTouchEvent(e);
            // Consumes every event, the down included, so the rest of the gesture keeps arriving
            // and the detector can recognize taps.
            return true;
        }
    }

    public class FeedMediaItemGestureDetectorListener : GestureDetector.SimpleOnGestureListener
    {
        private readonly Action<int> _singleTapAction;
        private readonly Action _doubleTapAction;

        public FeedMediaItemGestureDetectorListener(Action<int> singleTapAction, Action doubleTapAction)
        {
            _singleTapAction = singleTapAction;
            _doubleTapAction = doubleTapAction;
        }

        public int ImageIndex { get; set; }

        /// <summary>
        /// Runs only after the detector rules out a double tap, so a double tap never also selects
        /// an item.
        /// </summary>
        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            _singleTapAction(ImageIndex);
            return true;
        }

        public override bool OnDoubleTap(MotionEvent e)
        {
            _doubleTapAction();
            return true;
        }
    }
}
