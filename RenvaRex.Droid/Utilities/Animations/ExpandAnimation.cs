/*
 * Grows a view's layout height from zero toward a target height, requesting a new layout on each
 * frame.
 */
using Android.Views;
using Android.Views.Animations;

namespace RenvaRex.Droid.Utilities.Animations
{
    public class ExpandAnimation : Animation
    {
        #region Private Fields

        private View _view;

        private int _targetHeight;

        #endregion

        #region Constructors

        public ExpandAnimation(View view, int targetHeight)
        {
            _view = view;
            _targetHeight = targetHeight;
        }

        #endregion

        #region Protected Methods

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            // Example: a target of 300 at time 0.5 gives 150. At exactly 1 the height becomes
            // WrapContent, so the view then sizes to its content rather than staying fixed at the
            // target.
            _view.LayoutParameters.Height = interpolatedTime == 1
                ? ViewGroup.LayoutParams.WrapContent
                : (int)(_targetHeight * interpolatedTime);

            _view.RequestLayout();
        }

        public override bool WillChangeBounds()
        {
            return true;
        }

        #endregion
    }
}
