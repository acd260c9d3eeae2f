/*
 * Makes ClickableSpans in a TextView respond to touches by turning each touch point into a
 * character offset. A Down on a span selects its range as feedback, and an Up calls its OnClick;
 * both consume the event. A Down or Up outside any span clears the selection and returns false so
 * other handling continues. The spannable given to the constructor must be the text the view
 * displays, since spans are looked up there and not in the view.
 */
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Object = Java.Lang.Object;

namespace RenvaRex.Droid.Controls.RichEditor.Utils
{
    public class RichTextViewTouchListener : Object, View.IOnTouchListener
    {
        private readonly ISpannable spannable;

        public RichTextViewTouchListener(ISpannable spannable)
        {
            this.spannable = spannable;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            MotionEventActions action = e.Action;

            if (!(v is TextView textView))
            {
                return false;
            }

            if (action == MotionEventActions.Up || action == MotionEventActions.Down)
            {
                int x = (int)e.GetX();
                int y = (int)e.GetY();

                // Padding is removed and scroll added so the point is in the layout's own
                // coordinates.
                x -= textView.TotalPaddingLeft;
                y -= textView.TotalPaddingTop;

                x += textView.ScrollX;
                y += textView.ScrollY;

                Android.Text.Layout layout = textView.Layout;
                int line = layout.GetLineForVertical(y);

                int off = layout.GetOffsetForHorizontal(line, x);

                Object[] link = this.spannable.GetSpans(off, off, Class.FromType(typeof(ClickableSpan)));

                // When spans overlap, only the first one found is used.
                if (link.Length != 0)
                {
                    if (link[0] is ClickableSpan cspan)
                    {
                        if (action == MotionEventActions.Up)
                        {
                            cspan.OnClick(textView);
                        }
                        else if (action == MotionEventActions.Down)
                        {
                            Selection.SetSelection(spannable, spannable.GetSpanStart(cspan), spannable.GetSpanEnd(cspan));
                        }

                        return true;
                    }
                }
                // Move, Cancel and other actions skip this and leave the selection as it is.
                Selection.RemoveSelection(spannable);
            }

            return false;
        }
    }
}
