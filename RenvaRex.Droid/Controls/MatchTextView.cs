/*
 * A TextView that shows AttributedText and renders segments wrapped in <b>...</b> as bold. When
 * the value is a single string with no "<b>", the setter assigns it directly as plain text.
 * Otherwise it hands the value to RichTextConverter.Parse. The callback it passes strips the tags
 * and puts bold StyleSpans on the enclosed characters.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Graphics;
using Android.Text;
using Android.Widget;
using Android.Text.Style;
using RenvaRex.Droid.Controls.RichEditor.Utils;
using RenvaRex.Core.Models.Text;
using Java.Lang;
using Character = Java.Lang.Character;

namespace RenvaRex.Droid.Controls
{
    public class MatchTextView : TextView
    {
        AttributedText _textWithMatch;
        public MatchTextView(Context ctx) : base(ctx)
        {
        }

        public MatchTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MatchTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MatchTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public AttributedText TextWithMatch
        {
            get
            {
                return _textWithMatch;
            }
            set
            {
                _textWithMatch = value;

                var str = value?.ToString();
                // A null value is not single-string, so it also goes through Parse.
                if ((value?.IsSingleString == true) && (string.IsNullOrWhiteSpace(str) || !(str.Contains("<b>"))))
                {
                    Text = str;
                    return;
                }

                var cs = RichTextConverter.Parse(value, true, null, (arg) =>
                {
                    if (!string.IsNullOrEmpty(arg) && arg.Contains("<b>"))
                    {
                        bool stop = false;
                        var text = arg.Replace("<b>", "").Replace("</b>", "");

                        int bstart = 0;
                        int bend = 0;

                        int replaceCharCount = 0;
                        int pos = 0;

                        var sem = new SpannableStringBuilder(text);
                        while (!stop)
                        {
                            // Offsets are shifted by the tag characters already stripped. For
                            // "a<b>bc</b>d<b>e</b>", the first pass gives bstart 1 and bend 6-4=2,
                            // which bolds "bc" in "abcde". The second pass gives 11-7=4 and
                            // 15-4-7=4, which bolds "e".
                            bstart = arg.IndexOf("<b>", pos, StringComparison.InvariantCultureIgnoreCase) - replaceCharCount;
                            bend = arg.IndexOf("</b>", pos, StringComparison.InvariantCultureIgnoreCase) - 4 - replaceCharCount;

                            // With no further "<b>", IndexOf gives -1 and the subtraction keeps it
                            // negative, which ends the loop.
                            if (bstart < 0)
                            {
                                stop = true;
                            }
                            else
                            {
                                // Seven is the combined length of "<b>" and "</b>".
                                replaceCharCount += 7;

                                sem.SetSpan(new StyleSpan(TypefaceStyle.Bold), bstart, bend + 1, SpanTypes.ExclusiveExclusive);
                                // Maps bend back into the original string. This lands on the
                                // closing tag just handled, so the next search finds the following
                                // pair.
                                pos = bend + replaceCharCount;
                            }
                        }

                        return sem;
                    }
                    else
                        return SpannableString.ValueOf(arg);
                });
                SetText(cs, TextView.BufferType.Normal);
            }
        }
    }
}
