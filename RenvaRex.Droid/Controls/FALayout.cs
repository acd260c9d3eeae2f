/*
 * A LinearLayout that exposes its own layout parameters as settable properties for fill, weight,
 * size and margins. It also reports the screen size both in raw pixels and in pixels divided by
 * display density. Every layout property goes through LayoutParameters cast to
 * LinearLayout.LayoutParams. Integer sizes and margins pass through ToDIP with the view's
 * Resources when set, but are returned unchanged when read.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross;
using Plugin.CurrentActivity;

namespace RenvaRex.Droid.Controls
{
    public class FALayout : LinearLayout
    {
        public FALayout(Context ctx) : base(ctx) {
            // Only this constructor installs params; the other constructors leave LayoutParameters
            // to be set elsewhere. Until it holds LinearLayout.LayoutParams, the as-cast in every
            // property below yields null and the access throws.
            LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
        }

        public FALayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FALayout(Context context, IAttributeSet attrs) : base(context, attrs) {

        }

        public FALayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public bool FillWidth
        {
            set { (LayoutParameters as LinearLayout.LayoutParams).Width = value ? LinearLayout.LayoutParams.MatchParent : LayoutParams.WrapContent; }
            // Reads true only for MatchParent, so a fixed size set through Width reads false here,
            // just as WrapContent does.
            get { return (LayoutParameters as LinearLayout.LayoutParams).Width == LinearLayout.LayoutParams.MatchParent; }
        }

        public bool FillHeight
        {
            set { (LayoutParameters as LinearLayout.LayoutParams).Height = value ? LinearLayout.LayoutParams.MatchParent : LayoutParams.WrapContent; }
            get { return (LayoutParameters as LinearLayout.LayoutParams).Height == LinearLayout.LayoutParams.MatchParent; }
        }

        public double Weight
        {
            set { (LayoutParameters as LinearLayout.LayoutParams).Weight = Convert.ToSingle(value); }
            get { return (LayoutParameters as LinearLayout.LayoutParams).Weight; }
        }

        public int RightMargin
        {
            set 
            { 
                (LayoutParameters as LinearLayout.LayoutParams).RightMargin = value.ToDIP(Resources);
            }
            get { return (LayoutParameters as LinearLayout.LayoutParams).RightMargin; }
        }

        /// <summary>
        /// Height and Width write the same fields as FillHeight and FillWidth, so whichever setter
        /// runs last decides the size.
        /// </summary>
        public int Height
        {
            set 
            { 
                (LayoutParameters as LinearLayout.LayoutParams).Height = value.ToDIP(Resources);
            }
            get { return (LayoutParameters as LinearLayout.LayoutParams).Height; }
        }

        public int Width
        {
            set 
            {
                (LayoutParameters as LinearLayout.LayoutParams).Width = value.ToDIP(Resources);
            }
            get { return (LayoutParameters as LinearLayout.LayoutParams).Width; }
        }

        public int LeftMargin
        {
            set 
            { 
                (LayoutParameters as LinearLayout.LayoutParams).LeftMargin = value.ToDIP(Resources);
            }
            get { return (LayoutParameters as LinearLayout.LayoutParams).LeftMargin; }
        }

        public int TopMargin
        {
            set 
            {
                (LayoutParameters as LinearLayout.LayoutParams).TopMargin = value.ToDIP(Resources);
            }
            get { return (LayoutParameters as LinearLayout.LayoutParams).TopMargin; }
        }

        public int BottomMargin
        {
            set 
            { 
                (LayoutParameters as LinearLayout.LayoutParams).BottomMargin = value.ToDIP(Resources);
            }
            get { return (LayoutParameters as LinearLayout.LayoutParams).BottomMargin; }
        }

        public int ScreenWidthPixels
        {
            get { return Context.Resources.DisplayMetrics.WidthPixels; }
        }

        public int ScreenWidth
        {
            // Integer pixels divided by the float density give a float, which Convert.ToInt32
            // rounds to the nearest integer. For example, 1080 pixels at density 2.625 gives
            // 411.43, which reads as 411.
            get { return Convert.ToInt32(Context.Resources.DisplayMetrics.WidthPixels / Context.Resources.DisplayMetrics.Density); }
        }

        public int ScreenHeightPixels
        {
            get { return Context.Resources.DisplayMetrics.HeightPixels; }
        }

        /// <summary>
        /// Same calculation as ScreenWidth but with HeightPixels: 1920 pixels at density 2.625
        /// gives 731.43, which reads as 731.
        /// </summary>
        public int ScreenHeight
        {
            get { return Convert.ToInt32(Context.Resources.DisplayMetrics.HeightPixels / Context.Resources.DisplayMetrics.Density); }
        }
    }
}
