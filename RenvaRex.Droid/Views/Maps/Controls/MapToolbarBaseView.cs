/*
 * Gives a toolbar view a white, rounded background whose corners depend on its position in a
 * stacked group. SetGrouping records whether the view is first or last and rebuilds the
 * background. The first element rounds its top corners, the last rounds its bottom corners, a lone
 * element rounds all four and a middle element rounds none. Each public constructor applies the
 * ungrouped, fully rounded shape, while the JNI handle constructor builds none.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Util;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using RenvaRex.Core.ViewModels.Maps.Components;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross.Platforms.Android.Binding.Views;
using System;

namespace RenvaRex.Droid.Views.Maps.Controls
{
    public class MapToolbarBaseView : ConstraintLayout, IMapToolbarLayer
    {
        /// <summary>
        /// This is true only while the managed wrapper still holds a Java handle and the view is
        /// attached to a parent.
        /// </summary>
        public bool IsAliveAndInstalled => Handle != IntPtr.Zero && Parent is not null;

        public MapToolbarBaseView(Context context) : base(context)
        {
            CommonInit(context);
        }

        public MapToolbarBaseView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            CommonInit(context);
        }

        public MapToolbarBaseView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            CommonInit(context);
        }

        protected MapToolbarBaseView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void CommonInit(Context context)
        {
            UpdateMask();
        }

        /// <summary>
        /// Both flags start true, so the first mask built has all corners rounded.
        /// </summary>
        bool _isFirstElement = true;
        bool _isLastElement = true;

        void UpdateMask()
        {
            var radius = ViewExtensions.Dp(20);

            float[] corners;

            if (_isFirstElement && _isLastElement)
            {
                // The values are x/y radius pairs in the order top-left, top-right, bottom-right,
                // bottom-left.
                corners = [radius, radius, radius, radius, radius, radius, radius, radius];
            }
            else if (_isFirstElement)
            {
                corners = [radius, radius, radius, radius, 0f, 0f, 0f, 0f];
            }
            else if (_isLastElement)
            {
                corners = [0f, 0f, 0f, 0f, radius, radius, radius, radius];
            }
            else
            {
                // A zero-filled array gives square corners for middle elements.
                corners = new float[8];
            }

            var shape = new ShapeDrawable(new RoundRectShape(corners, null, null));
            shape.Paint.Color = Color.White;
            Background = shape;
        }

        public void SetGrouping(bool isFirst, bool isLast)
        {
            _isFirstElement = isFirst;
            _isLastElement = isLast;
            UpdateMask();
        }
    }
}
