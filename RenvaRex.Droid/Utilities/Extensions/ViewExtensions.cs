/*
 * View helpers for finding ancestors and the hosting activity, animating height, rotation and
 * shaking, reading window sizes, managing the soft keyboard and widening touch targets. Expand and
 * Collapse pass measured heights to ExpandAnimation and CollapseAnimation, with a duration derived
 * from the height. The window width and height are stored in static fields on first use and shared
 * by every later call. The touch-area helpers post their work to the parent's message queue before
 * reading hit rectangles.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using RenvaRex.Droid.Utilities.Animations;
using Exception = System.Exception;
using InputMethodManager = Android.Views.InputMethods.InputMethodManager;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class ViewExtensions
    {
        #region Private Static Fields

        /// <summary>
        /// Set by GetDisplayWindowWidth and GetDisplayWindowHeight on their first call and never
        /// cleared, so later calls return the first value even if the window size changes.
        /// </summary>
        private static int? WindowWidth;

        private static int? WindowHeight;

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Starts from the immediate parent, not the view itself. Returns the first ancestor whose
        /// ID matches, or null once a parent is missing or is not a View.
        /// </summary>
        public static View FindParentById(this View view, int resId)
        {
            View parent = view.Parent as View;

            while (parent is { })
            {
                if (parent.Id == resId)
                    return parent;

                parent = parent.Parent as View;
            }

            return null;
        }

        public static void Expand(this View view)
        {
            // Measures at the parent's exact width with unbounded height, to learn the height the
            // content wants. The parent must be a View.
            view.Measure(View.MeasureSpec.MakeMeasureSpec(((View)view.Parent).Width, MeasureSpecMode.Exactly),
                View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));

            int initialHeight = view.MeasuredHeight;

            // The view starts 1 pixel high and is made visible, so the animation grows it from
            // there.
            view.LayoutParameters.Height = 1;
            view.Visibility = ViewStates.Visible;

            var animation = new ExpandAnimation(view, initialHeight)
            {
                Duration = (long)(int)(initialHeight / view.Context.Resources.DisplayMetrics.Density)
            };

            view.StartAnimation(animation);
        }

        public static void Collapse(this View view)
        {
            // Uses MeasuredHeight from the last measure pass rather than measuring again. The
            // height is set to 1 and the view made visible before CollapseAnimation's first frame
            // rewrites the height from this value.
            int initialHeight = view.MeasuredHeight;

            view.LayoutParameters.Height = 1;
            view.Visibility = ViewStates.Visible;
            var animation = new CollapseAnimation(view, initialHeight)
            {
                Duration = (long)(int)(initialHeight / view.Context.Resources.DisplayMetrics.Density)
            };

            view.StartAnimation(animation);
        }

        public static void Rotate(this View view, float fromDegrees, float toDegrees, int duration)
        {
            // Pivots around the view's centre, at half of its own width and height. The linear
            // interpolator gives constant speed, and FillAfter keeps the final angle after the
            // animation ends.
            var animation = new RotateAnimation(fromDegrees, toDegrees, Dimension.RelativeToSelf, 0.5f,
                Dimension.RelativeToSelf, 0.5f);

            animation.Interpolator = new LinearInterpolator();
            animation.Duration = duration;
            animation.FillAfter = true;
            
            view.StartAnimation(animation);
        }

        public static bool IsViewVisible(this ScrollView scroll, View view)
        {
            Rect scrollRect = new Rect();
            scroll.GetDrawingRect(scrollRect);
            // The drawing rectangle is the scroll view's visible area in scrolled coordinates. The
            // view counts as visible only when both its top and bottom lie strictly inside it, so
            // a partly shown view returns false.
            return scrollRect.Top < view.GetY() && scrollRect.Bottom > view.GetY() + view.Height;
        }

        public static int GetDisplayWindowWidth(this View view)
        {
            // The first call reads the visible display frame through this view and stores it;
            // every later call, for any view, returns the stored value.
            if (WindowWidth is null)
            {
                var rectangle1 = new Rect();
                view.GetWindowVisibleDisplayFrame(rectangle1);
                WindowWidth = rectangle1.Width();
            }

            return WindowWidth.Value;
        }

        public static int GetDisplayWindowHeight(this View view)
        {
            if (WindowHeight is null)
            {
                var rectangle1 = new Rect();
                view.GetWindowVisibleDisplayFrame(rectangle1);
                WindowHeight = rectangle1.Height();
            }

            return WindowHeight.Value;
        }

        /// <summary>
        /// Not cached: the top of the visible display frame is read again on each call.
        /// </summary>
        public static int GetDisplayWindowTopMargin(this View view)
        {
            var rectangle = new Rect();
            view.GetWindowVisibleDisplayFrame(rectangle);
            return rectangle.Top;
        }

        public static int Dp(this int dp)
        {
            // Truncates rather than rounds, unlike Dp2Pixel. Example: 3 dp at density 2.625 is
            // 7.875, which casts to 7.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, Application.Context.Resources.DisplayMetrics);
        }

        public static void BindSoftKeyboard(this View view)
        {
            // Each call adds another handler. The keyboard is shown when the view gains focus and
            // hidden when it loses focus.
            view.FocusChange += (sender, e) =>
            {
                var imm = (InputMethodManager)view.Context.GetSystemService(Context.InputMethodService);
                if (view.HasFocus)
                {
                    imm.ShowSoftInput(view, ShowFlags.Implicit);
                }
                else
                {
                    imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
                }
            };
        }

        public static void ShowSoftKeyboard(this View view)
        {
            view.ShowSoftKeyboard(false);
        }

        public static void ShowSoftKeyboard(this View view, bool forced)
        {
            // Does nothing for a null view. If the context chain holds no Activity, GetActivity
            // returns null and the next lines throw.
            if (view is { })
            {
                Activity activity = view.GetActivity();
                var inputManager = (InputMethodManager)view.Context.GetSystemService(Context.InputMethodService);
                // The window is set to keep the keyboard visible. The keyboard is then shown for
                // whatever view currently has focus, which may not be the view passed in.
                activity.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
                // Forced adds ShowFlags.Forced; otherwise no flags are passed.
                ShowFlags flag = forced ? ShowFlags.Forced : 0;

                if (activity.CurrentFocus is { })
                {
                    inputManager.ShowSoftInput(activity.CurrentFocus, flag);
                }
            }
        }

        public static Activity GetActivity(this View view)
        {
            var context = view.Context;

            // Unwraps ContextWrapper layers until an Activity is found, and returns null on
            // reaching a context that is not a wrapper.
            while (context is ContextWrapper)
            {
                if (context is Activity)
                    return (Activity) context;

                context = ((ContextWrapper) context).BaseContext;
            }

            return null;
        }

        public static void HideSoftKeyboard(this View view)
        {
            // Hides the keyboard using the view's window token; does nothing for a null view.
            if (view is { })
            {
                var imm = (InputMethodManager) view.Context.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }
        }

        public static void Shake(this View view)
        {
            // Shifts the view 10 pixels to the right and back. CycleInterpolator repeats this 7
            // times over 500 ms, ending at the original position.
            TranslateAnimation shake = new TranslateAnimation(0, 10, 0, 0);
            shake.Duration = 500;
            shake.Interpolator = new CycleInterpolator(7);
            view.StartAnimation(shake);
        }

        public static void ExpandTouchArea(this View targetView, View parentView, int extraPadding)
        {
            // Grows the target's hit rectangle by extraPadding on each side and makes it the
            // parent's TouchDelegate, replacing any earlier delegate. GetHitRect gives coordinates
            // in the target's parent, so the parent passed in must be that parent. Example:
            // (10,10,50,50) with padding 8 becomes (2,2,58,58).
            parentView.Post(new Runnable(() =>
            {
                var rect = new Rect();
                targetView.GetHitRect(rect);
                rect.Top -= extraPadding;
                rect.Left -= extraPadding;
                rect.Right += extraPadding;
                rect.Bottom += extraPadding;

                parentView.TouchDelegate = new TouchDelegate(rect, targetView);
            }));
        }

        public static void ChangeTouchArea(this View targetView, View parentView, View topLeftViewForArea, View bottomRightViewForArea)
        {
            parentView.Post(new Runnable(() =>
            {
                var rect1 = new Rect();
                var rect2 = new Rect();
                topLeftViewForArea.GetHitRect(rect1);
                bottomRightViewForArea.GetHitRect(rect2);
                // The area runs from the top-left corner of one view's hit rectangle to the
                // bottom-right corner of the other's, so both views must share the parent's
                // coordinate space. Touches inside it go to the target view.
                var finalRect = new Rect(rect1.Left, rect1.Top, rect2.Right, rect2.Bottom);

                parentView.TouchDelegate = new TouchDelegate(finalRect, targetView);
            }));
        }

        public static void SetHeightAsDisplayPercentage(this View view, Resources resources, float percentage)
        {
            var layoutParameters = view.LayoutParameters;
            // Example: a display 2000 pixels high at 0.3 gives 600. Assigning LayoutParameters
            // back makes the view apply the change.
            layoutParameters.Height = (int)(resources.DisplayMetrics.HeightPixels * percentage);
            view.LayoutParameters = layoutParameters;
        }

        public static void SetTopMarginAsDefaultActionBarSize(this View view, Context context, int marginPlusInPixels)
        {
            var actionbarSizeTypedValue = new Android.Util.TypedValue();

            // Applies only when the theme defines actionBarSize; otherwise the margin is left
            // alone. The cast needs margin layout params. Example: 56 dp at density 3 is 168
            // pixels, and adding 8 gives a top margin of 176.
            if (context.Theme.ResolveAttribute(Android.Resource.Attribute.ActionBarSize, actionbarSizeTypedValue, true))
            {
                var actionBarHeight = TypedValue.ComplexToDimensionPixelSize(actionbarSizeTypedValue.Data, context.Resources.DisplayMetrics);
                var layoutParams = (ViewGroup.MarginLayoutParams)view.LayoutParameters;
                layoutParams.TopMargin = actionBarHeight + marginPlusInPixels;
                view.LayoutParameters = layoutParams;
            }
        }

        public static void RemoveFromParent(this View view)
        {
            // Does nothing when there is no parent or the parent is not a ViewGroup.
            if (view.Parent is ViewGroup viewGroup)
            {
                viewGroup.RemoveView(view);
            }
        }

        #endregion
    }
}
