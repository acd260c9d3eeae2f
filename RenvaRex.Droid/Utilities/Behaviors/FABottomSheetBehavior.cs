/*
 * Wraps the Material bottom sheet behavior so it can refuse to start vertical nested scrolling,
 * which keeps scrolling inside the sheet's content from dragging the sheet. The flag is set only
 * by the bool constructor. The inflation and JNI constructors leave it false, so those instances
 * also refuse vertical nested scrolls.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Core.View;
using Google.Android.Material.BottomSheet;
using Java.Lang;

namespace RenvaRex.Droid.Utilities.Behaviors
{
    public class FABottomSheetBehavior : BottomSheetBehavior
    {
        private readonly bool _allowStartVerticalNestedScrolling;

        public FABottomSheetBehavior(bool allowStartVerticalNestedScrolling)
        {
            _allowStartVerticalNestedScrolling = allowStartVerticalNestedScrolling;
        }

        public FABottomSheetBehavior(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected FABottomSheetBehavior(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override bool OnStartNestedScroll(
            CoordinatorLayout coordinatorLayout,
            Java.Lang.Object child,
            View directTargetChild,
            View target,
            int axes, int type)
        {
            // Equality means only a purely vertical request is refused. An axes value that also
            // has the horizontal bit set goes to the base behavior. Returning false keeps the
            // behavior from receiving that gesture's nested scroll events.
            if (!_allowStartVerticalNestedScrolling && axes == ViewCompat.ScrollAxisVertical)
            {
                return false;
            }

            return base.OnStartNestedScroll(coordinatorLayout, child, directTargetChild, target, axes, type);
        }
    }
}
