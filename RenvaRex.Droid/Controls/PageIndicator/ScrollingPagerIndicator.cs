using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;
using RenvaRex.Droid.Utilities.Extensions;

namespace RenvaRex.Droid.Controls.PageIndicator
{
    /// <summary>
    /// A row of page dots that follows a pager. At most VisibleDotCount dots show; with more pages
    /// the window of dots moves with the current page. The current dot is drawn larger and in
    /// SelectedDotColor.
    /// </summary>
    public class ScrollingPagerIndicator : View
    {
        /// <summary>
        /// Joins an indicator to a pager: it sets the dot count and position and keeps them in step.
        /// </summary>
        public interface IPagerAttacher
        {
            void AttachToPager(ScrollingPagerIndicator indicator, ViewPager pager);

            void DetachFromPager();
        }

        private readonly Paint _paint = new Paint(PaintFlags.AntiAlias);
        private int _dotCount;
        private int _currentPosition;
        private IPagerAttacher _currentAttacher;
        private Action _attachAction;

        public Color DotColor { get; set; } = new Color(0x4D000000);

        public Color SelectedDotColor { get; set; } = Color.Black;

        public int DotNormalSize { get; set; } = 6.Dp2Pixel();

        public int DotSelectedSize { get; set; } = 8.Dp2Pixel();

        public int Spacing { get; set; } = 8.Dp2Pixel();

        public int VisibleDotCount { get; set; } = 5;

        public int DotCount => _dotCount;

        public ScrollingPagerIndicator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ScrollingPagerIndicator(Context context) : base(context)
        {
        }

        public ScrollingPagerIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void AttachToPager(ViewPager pager)
        {
            AttachToPager(pager, new ViewPagerIndicatorAttacher());
        }

        public void AttachToPager(ViewPager pager, IPagerAttacher attacher)
        {
            DetachFromPager();
            attacher.AttachToPager(this, pager);
            _currentAttacher = attacher;
            _attachAction = () =>
            {
                _dotCount = -1;
                AttachToPager(pager, attacher);
            };
        }

        public void DetachFromPager()
        {
            _currentAttacher?.DetachFromPager();
            _currentAttacher = null;
            _attachAction = null;
        }

        /// <summary>
        /// Attaches again to the same pager, as after the pager's data changed.
        /// </summary>
        public void Reattach()
        {
            _attachAction?.Invoke();
            Invalidate();
        }

        public void SetDotCount(int count)
        {
            if (_dotCount == count)
            {
                return;
            }

            _dotCount = count;
            _currentPosition = Math.Min(_currentPosition, Math.Max(count - 1, 0));
            RequestLayout();
            Invalidate();
        }

        public void SetCurrentPosition(int position)
        {
            if (_dotCount > 0)
            {
                _currentPosition = Math.Clamp(position, 0, _dotCount - 1);
            }
            Invalidate();
        }

        /// <summary>
        /// The pager has moved offset (0 to 1) of the way from page to the next; past half way the
        /// next dot is the current one.
        /// </summary>
        public void OnPageScrolled(int page, float offset)
        {
            if (_dotCount <= 0)
            {
                return;
            }

            _currentPosition = Math.Clamp(offset > 0.5f ? page + 1 : page, 0, _dotCount - 1);
            Invalidate();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var shown = Math.Min(Math.Max(_dotCount, 0), VisibleDotCount);
            var width = shown == 0 ? 0 : (shown - 1) * Spacing + shown * DotSelectedSize;
            SetMeasuredDimension(width, DotSelectedSize);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (_dotCount <= 0)
            {
                return;
            }

            var shown = Math.Min(_dotCount, VisibleDotCount);
            // The window keeps the current dot in the middle, except near either end.
            var first = Math.Clamp(_currentPosition - shown / 2, 0, _dotCount - shown);
            var centerY = Height / 2f;
            for (var i = 0; i < shown; i++)
            {
                var position = first + i;
                var selected = position == _currentPosition;
                _paint.Color = selected ? SelectedDotColor : DotColor;
                var centerX = i * (DotSelectedSize + Spacing) + DotSelectedSize / 2f;
                canvas.DrawCircle(centerX, centerY, (selected ? DotSelectedSize : DotNormalSize) / 2f, _paint);
            }
        }
    }
}
