/*
 * Draws an animated highlight band over a LinearLayout's children. An endlessly repeating 0-to-1
 * animator stores its value and invalidates the view on each frame, and DispatchDraw draws the
 * children and then paints a shifted gradient rectangle over them. The animation starts when the
 * view is attached to a window and is cancelled on detach, and _isAnimating stops a second start
 * or stop from repeating the call.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using static Android.Animation.ValueAnimator;

namespace RenvaRex.Droid.Controls.Layouts;

public class ShimmerLayout : LinearLayout
{
    private Paint _shimmerPaint;
    private LinearGradient _gradient;
    private Matrix _matrix;
    private ValueAnimator _animator;
    private float _animatedValue;
    private bool _isAnimating;

    public ShimmerLayout(Context context) : base(context)
    {
        Initialize();
    }

    public ShimmerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Initialize();
    }

    public ShimmerLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        Initialize();
    }

    protected ShimmerLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    private void Initialize()
    {
        // ViewGroups skip their own drawing by default, and clearing the flag makes the view draw
        // itself.
        SetWillNotDraw(false);
        // The hardware layer gives the SrcAtop overlay an offscreen buffer, where the children's
        // pixels decide where the band shows.
        SetLayerType(LayerType.Hardware, null);

        _shimmerPaint = new Paint
        {
            AntiAlias = true,
            Dither = true
        };

        _matrix = new Matrix();

        _animator = ValueAnimator.OfFloat(0f, 1f);
        _animator.SetDuration(1500);
        _animator.RepeatCount = ValueAnimator.Infinite;
        _animator.RepeatMode = ValueAnimatorRepeatMode.Restart;
        _animator.Update += (s, e) =>
        {
            _animatedValue = (float)e.Animation.AnimatedValue;
            Invalidate();
        };
    }

    protected override void OnAttachedToWindow()
    {
        base.OnAttachedToWindow();
        StartShimmer();
    }

    protected override void OnDetachedFromWindow()
    {
        base.OnDetachedFromWindow();
        StopShimmer();
    }

    public void StartShimmer()
    {
        if (!_isAnimating)
        {
            _animator.Start();
            _isAnimating = true;
        }
    }

    public void StopShimmer()
    {
        if (_isAnimating)
        {
            _animator.Cancel();
            _isAnimating = false;
        }
    }

    protected override void DispatchDraw(Canvas canvas)
    {
        base.DispatchDraw(canvas);

        int width = Width;
        int height = Height;

        // The gradient is built once, from the size at the first draw, and is not rebuilt if the
        // view is later resized.
        if (_gradient == null)
        {
            // Spans x from -width to width, transparent at both ends with a translucent white peak
            // at x = 0.
            _gradient = new LinearGradient(
                -width,
                0,
                width,
                0,
                new[]
                {
                    (int)Color.Transparent,
                    (int)Color.Argb(100, 255, 255, 255),
                    (int)Color.Transparent
                },
                new[] { 0f, 0.5f, 1f },
                Shader.TileMode.Clamp
            );
            _shimmerPaint.SetShader(_gradient);
            // SrcAtop paints only over pixels that are already drawn, so the band shows on the
            // children and not on empty gaps.
            _shimmerPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcAtop));
        }

        // Shifts the band by 0 to 2×width. With width 300, a value of 0 puts the peak at the left
        // edge, and 0.5 moves it to x 300, the right edge.
        _matrix.SetTranslate(width * _animatedValue * 2, 0);
        _gradient.SetLocalMatrix(_matrix);

        canvas.DrawRect(0, 0, width, height, _shimmerPaint);
    }
}
