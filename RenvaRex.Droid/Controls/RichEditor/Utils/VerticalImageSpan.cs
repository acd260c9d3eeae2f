/*
 * An ImageSpan that centers its drawable on the middle of the text instead of the baseline.
 * GetSize widens the line metrics so the drawable fits. Example: ascent -20 and descent 5 give a
 * font height of 25 and a middle of -8. A 30-pixel drawable then needs ascent -23 and bottom 7.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Style;
using Java.Lang;

namespace RenvaRex.Droid.Controls.RichEditor.Utils
{
    public class VerticalImageSpan : ImageSpan
    {
        public VerticalImageSpan(Drawable drawable) : base(drawable) { }

        public override int GetSize(Paint paint, ICharSequence text, int start, int end, Paint.FontMetricsInt fontMetricsInt)
        {
            Rect d = Drawable.Bounds;
            if (fontMetricsInt != null)
            {
                Paint.FontMetricsInt fm = paint.GetFontMetricsInt();
                int fontHeight = fm.Descent - fm.Ascent;
                int drHeight = d.Bottom - d.Top;
                int topY = fm.Ascent + fontHeight / 2;

                fontMetricsInt.Ascent = topY - drHeight / 2;
                fontMetricsInt.Top = fontMetricsInt.Ascent;
                fontMetricsInt.Bottom = topY + drHeight / 2;
                fontMetricsInt.Descent = fontMetricsInt.Bottom;
            }
            // The width is taken from the bounds' right edge.
            return d.Right;
        }

        public override void Draw(Canvas canvas, ICharSequence text, int start, int end, float x, int top, int y, int bottom, Paint paint)
        {
            Drawable b = Drawable;
            canvas.Save();
            Paint.FontMetricsInt fm = paint.GetFontMetricsInt();
            int fontHeight = fm.Descent - fm.Ascent;
            int drHeight = b.Bounds.Bottom - b.Bounds.Top;
            // Here y is the baseline. Example: y 100, descent 5, font height 25, drawable 30 gives
            // 100 + 5 - 12 - 15 = 78, so the drawable spans 78 to 108.
            int topY = y + fm.Descent - fontHeight / 2 - drHeight / 2;

            // Save and Restore keep this translation from affecting later drawing.
            canvas.Translate(x, topY);
            b.Draw(canvas);
            canvas.Restore();
        }
    }
}
