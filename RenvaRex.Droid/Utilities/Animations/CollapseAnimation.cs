/*
 * Shrinks a view's layout height from a starting height toward zero while the animation runs,
 * requesting a new layout on each frame, then hides the view with Gone on the last frame.
 */
using Android.Views;
using Android.Views.Animations;

namespace RenvaRex.Droid.Utilities.Animations
{
    public class CollapseAnimation : Animation
    {
        #region Private Fields

        private View _view;

        private int _initialHeight;

        #endregion

        #region Constructors

        public CollapseAnimation(View view, int initialHeight)
        {
            _view = view;
            _initialHeight = initialHeight;
        }

        #endregion

        #region Protected Methods

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            // On the last frame the height is not written; the view is hidden instead.
            if (interpolatedTime == 1)
            {
                _view.Visibility = ViewStates.Gone;
            }
            else
            {
                // Example: an initial height of 200 at time 0.25 gives 200 - 50 = 150.
                _view.LayoutParameters.Height = _initialHeight - (int)(_initialHeight * interpolatedTime);
                _view.RequestLayout();
            }
        }

        public override bool WillChangeBounds()
        {
            return true;
        }

        #endregion
    }
}
