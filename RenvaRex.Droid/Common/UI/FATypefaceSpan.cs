/*
 * A text span that applies one typeface both when measuring and when drawing, so text is laid out
 * with the same font it is drawn in.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace RenvaRex.Droid.Common.UI
{
    public class FATypefaceSpan : MetricAffectingSpan
    {
        private readonly Typeface _typeFace;

        public FATypefaceSpan(Typeface typeFace)
        {
            _typeFace = typeFace;
        }

        public override void UpdateDrawState(TextPaint tp)
        {
            tp.SetTypeface(_typeFace);
        }

        public override void UpdateMeasureState(TextPaint p)
        {
            p.SetTypeface(_typeFace);
        }
    }
}
