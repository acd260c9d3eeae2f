/*
 * A TextView that reports the baseline of its last line instead of its first, so a parent that
 * aligns children by baseline lines it up by the bottom line of multi-line text; the constructors
 * only forward to the base.
 */
using System;
using System.Runtime;
using Android.Content;
using Android.Runtime;
using Android.Util;
namespace RenvaRex.Droid.Controls
{
    public class BaselineLastLineTextView : Android.Widget.TextView
    {
        public BaselineLastLineTextView (Context context) : base (context)
        {
        }
        public BaselineLastLineTextView (Context context, IAttributeSet attrs) : base (context, attrs)
        {
        }
        public BaselineLastLineTextView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
        {
        }
        public BaselineLastLineTextView (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes)
        {
        }
        protected BaselineLastLineTextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }
        public override int Baseline 
        {
            get {
                // Before the first layout pass there is no Layout to read line baselines from, so
                // the usual first-line baseline is used.
                if (Layout == null) {
                    return base.Baseline;
                }
                return base.Baseline - Layout.GetLineBaseline (0) + Layout.GetLineBaseline (Layout.LineCount - 1);
            }
        }
    }
}
