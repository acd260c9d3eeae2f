/*
 * Animates a view's layout height from a start value to an end value by rewriting its layout
 * parameters on each frame and then requesting a new layout.
 */
using System;
using Android.Views;
using Android.Views.Animations;

namespace RenvaRex.Droid.Animations
{

    public class ResizeAnimation : Animation
    {
        private readonly View _view;

        private readonly int _start;
        private readonly int _end;

        public ResizeAnimation(View view, int start,int end)
        {
            _view = view;
            _start = start;
            _end = end;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            base.ApplyTransformation(interpolatedTime, t);
            // This is a linear step rounded to an int. For example, start 100, end 300 and
            // interpolated time 0.25 give 150. An end below the start shrinks the view.
            int amount = Convert.ToInt32(_start + (_end - _start) * interpolatedTime);
            _view.LayoutParameters.Height = amount;
            _view.RequestLayout();
        }

        public override void Initialize(int width, int height, int parentWidth, int parentHeight)
        {
            base.Initialize(width, height, parentWidth, parentHeight);
        }

        /// <summary>
        /// Returning true tells the framework that the view's bounds change during the animation.
        /// </summary>
        public override bool WillChangeBounds()
        {
            return true;
        }

    }

}
