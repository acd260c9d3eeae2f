/*
 * Interpolates FrameLayout layout parameters for an Android property animation, moving width,
 * height, start margin and top margin linearly by the animation fraction; each call builds fresh
 * parameters, so other margins and gravity are not carried into the result.
 */
using System;
using Android.Animation;
using Android.Widget;
using Java.Lang;

namespace RenvaRex.Droid.Views.Maps.Utils
{
    public class FrameEvaluator : Java.Lang.Object, ITypeEvaluator
    {
        public Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue)
        {
            // Both values must be FrameLayout.LayoutParams, or the casts throw.
            FrameLayout.LayoutParams animationStart = (FrameLayout.LayoutParams)startValue;
            FrameLayout.LayoutParams animationEnd = (FrameLayout.LayoutParams)endValue;

            int startWidth = animationStart.Width;
            int endWidth = animationEnd.Width;
            int startHeight = animationStart.Height;
            int endHeight = animationEnd.Height;
            int startLeft = animationStart.MarginStart;
            int endLeft = animationEnd.MarginStart;
            int startTop = animationStart.TopMargin;
            int endTop = animationEnd.TopMargin;


            // Example: start 100, end 300, fraction 0.25 gives 100 + 0.25 × 200 = 150; the int
            // cast truncates toward zero.
            int interpolate(int start, int end) => (int)(start + fraction * (end - start));
            // Building a new object leaves the start and end parameters unchanged between frames.
            FrameLayout.LayoutParams result = new FrameLayout.LayoutParams(interpolate(startWidth, endWidth), interpolate(startHeight, endHeight));
            result.MarginStart = interpolate(startLeft, endLeft);
            result.TopMargin = interpolate(startTop, endTop);

            return result;
        }

    }
}
