/*
 * An ImageView whose weight, size and margins are properties that read and write the
 * LinearLayout.LayoutParams installed by the constructor. Integer setters pass the value through
 * ToDIP with the view's Resources before storing it. Getters return the stored number unchanged,
 * so reading back a size or margin gives the converted value rather than the one assigned.
 */
using System;
using RenvaRex.Droid.Utilities.Extensions;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using MvvmCross;
using Plugin.CurrentActivity;

namespace RenvaRex.Droid.Controls
{
	public class FAImageView : ImageView
	{
		Context _ctx;
        
		/// <summary>
		/// Installing wrap-content LinearLayout params here is what lets every property below cast
		/// LayoutParameters. If that object is later replaced by a params type that is not
		/// LinearLayout.LayoutParams, the as-cast yields null and each accessor throws
		/// NullReferenceException.
		/// </summary>
		public FAImageView(Context ctx) : base(ctx) {
			_ctx = ctx;
            LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
        }

        public double Weight
        {
            // The double is narrowed to float for the Android weight field and widened back by the
            // getter, so any precision beyond float is lost on a round trip.
            set { (LayoutParameters as LinearLayout.LayoutParams).Weight = Convert.ToSingle(value); }
            get { return (LayoutParameters as LinearLayout.LayoutParams).Weight; }
        }

        public int ImageWidth
        {
            set 
            {
                (LayoutParameters as LinearLayout.LayoutParams).Width = value.ToDIP(Resources);
            }
            get { return (LayoutParameters as LinearLayout.LayoutParams).Width; }
        }

        public int ImageHeight
        {
            set 
            {
                (LayoutParameters as LinearLayout.LayoutParams).Height = value.ToDIP(Resources);
            }
            get { return (LayoutParameters as LinearLayout.LayoutParams).Height; }
        }

        public int RightMargin
        {
            set 
            {
                (LayoutParameters as LinearLayout.LayoutParams).RightMargin = value.ToDIP(Resources);
            }
            get { return (LayoutParameters as LinearLayout.LayoutParams).RightMargin; }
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
    }
}
