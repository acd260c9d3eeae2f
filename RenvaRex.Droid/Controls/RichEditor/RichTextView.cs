/*
 * Turns a RichText whose text holds "@{id}" placeholders into shown text through
 * RichTextConverter, records each mention's range in a MentionStorage, and sets the text with one
 * clickable span per mention. Setting RichText clears the storage before filling it again, so the
 * spans come only from the new text. Taps reach MentionClick through the LinkMovementMethod set in
 * the constructor, and a derived view can add its own spans in Postprocess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using RenvaRex.Core;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Text;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Controls.RichEditor.Utils;
using ICharSequence = Java.Lang.ICharSequence;

namespace RenvaRex.Droid.Controls.RichEditor
{
    /// <summary>
    /// Shows a RichText: each "@{id}" of the text appears as the entity's name in a coloured,
    /// clickable span that raises MentionClick.
    /// </summary>
    public class RichTextView : AppCompatTextView
    {
        protected MentionStorage _mentionStorage = new MentionStorage();
        protected RichTextConverter _richTextConverter = new RichTextConverter();
        private RichText _richText;

        public event Action<FAEntity> MentionClick;

        public Color MentionColor { get; set; }

        public Typeface MentionFont { get; set; }

        public virtual RichText RichText
        {
            // Returns the object last set as it was given; it is not rebuilt from the shown text.
            get => _richText;
            set
            {
                _richText = value;
                _mentionStorage.Clear();
                var (displayMessage, richMentions) = _richTextConverter.ConvertFromServerFormat(new SpannedString(value?.Text ?? string.Empty), value?.Mentions);
                foreach (var mention in richMentions)
                {
                    _mentionStorage.AddMention(mention);
                }

                // MentionColor and MentionFont are read here, so changing them later only takes
                // effect when RichText is set again.
                SetText(CreateSpannableText(displayMessage, _mentionStorage.Mentions), BufferType.Spannable);
            }
        }

        public RichTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public RichTextView(Context context) : this(context, null)
        {
        }

        public RichTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            MentionColor = new Color(ContextCompat.GetColor(context, Resource.Color.fa_red));
            // Without a link movement method the clickable spans get no taps.
            MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
        }

        /// <summary>
        /// The text with a clickable span over each mention that lies inside it; Postprocess runs
        /// last on the result.
        /// </summary>
        protected SpannableString CreateSpannableText(ICharSequence rawText, IEnumerable<RichTextMention> mentions)
        {
            var spannable = new SpannableString(rawText ?? new Java.Lang.String(string.Empty));
            // A mention lying partly outside the text is skipped: with a text of 10 characters, a
            // mention from 8 to 10 is left out because 10 is not below 10.
            foreach (var mention in (mentions ?? Enumerable.Empty<RichTextMention>()).Where(m => m.StartIndex >= 0 && m.EndIndex < spannable.Length()))
            {
                try
                {
                    var span = new FAClickableSpan<FAEntity>(MentionColor, MentionFont, mention.Mention);
                    // MentionClick is read at tap time, so handlers added after the text was set
                    // still hear the tap.
                    span.Click += entity => MentionClick?.Invoke(entity);
                    // SetSpan takes an exclusive end, hence the +1: a name at 10 to 14 gets the
                    // span 10 to 15.
                    spannable.SetSpan(span, mention.StartIndex, mention.EndIndex + 1, SpanTypes.ExclusiveExclusive);
                }
                catch (Exception ex)
                {
                    // A span that fails is logged and skipped; the remaining mentions still get
                    // theirs.
                    RenvaRexLogger.Instance.Exception(ex);
                }
            }

            Postprocess(spannable);
            return spannable;
        }

        /// <summary>
        /// Lets a derived view add its own spans to the built text.
        /// </summary>
        protected virtual void Postprocess(SpannableString spannablestring)
        {
        }
    }
}
