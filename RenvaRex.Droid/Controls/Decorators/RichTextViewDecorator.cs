/*
 * Shows text with tappable mentions. Setting RichText converts server-format text and entities
 * into display text plus mention ranges and stores the ranges in MentionStorage. Each range then
 * gets a colored FAClickableSpan that raises MentionClick with its entity. When the view has a
 * finite MaxLines below the threshold, a posted check after layout cuts overflowing text, adds
 * "...", and reapplies the spans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Text;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using RenvaRex.Core;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Text;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Controls.RichEditor;
using RenvaRex.Droid.Controls.RichEditor.Utils;
using ICharSequence = Java.Lang.ICharSequence;

namespace RenvaRex.Droid.Controls.Decorators
{
    public class RichTextViewDecorator : BaseTextViewDecorator
    {
        /// <summary>
        /// Holds the mentions of the current text only. It is cleared at the start of each
        /// string-based CreateText.
        /// </summary>
        protected MentionStorage _mentionStorage;
        protected RichText _richText;
        protected RichTextConverter _richTextConverter;
        public event Action<FAEntity> MentionClick;

        public Color MentionColor { get; set; }
        public Typeface MentionFont { get; set; }
        public virtual RichText RichText
        {
            get => _richText;
            set
            {
                // A null RichText is passed on as null text and mentions, which become empty text
                // with no spans.
                _richText = value;
                CreateText(
                    _richText?.Text,
                    _richText?.Mentions
                );
            }
        }

        public RichTextViewDecorator(AppCompatTextView textView) : this(textView, null)
        {

        }

        /// <summary>
        /// LinkMovementMethod is required for the mention spans to receive taps. MentionFont stays
        /// null unless a caller sets it.
        /// </summary>
        public RichTextViewDecorator(AppCompatTextView textView, BaseTextViewDecorator decorator) : base(textView, decorator)
        {
            MentionColor = new Color(ContextCompat.GetColor(_textView.Context, Resource.Color.fa_red));
            _textView.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            _richTextConverter = new RichTextConverter();
            _mentionStorage = new MentionStorage();
        }

        protected void CreateText(string rawText, IEnumerable<FAEntity> mentions)
        {
            // Clearing first keeps mentions from earlier text out of the new span set.
            _mentionStorage.Clear();
            var (displayMessage, richMentions) = _richTextConverter.ConvertFromServerFormat(new SpannedString(rawText ?? ""), mentions);
            foreach (var mention in richMentions)
            {
                _mentionStorage.AddMention(mention);
            }
            CreateText(displayMessage, _mentionStorage.Mentions);
        }
        protected void CreateText(ICharSequence rawText, IEnumerable<RichTextMention> mentions)
        {
            // Without mentions the text is assigned as-is, and the post-layout trimming is
            // skipped.
            if (mentions is null || mentions.Any() == false)
            {
                TextFormatted = rawText;
                return;
            }

            Text = "";
            var str = new SpannableString(rawText);
            try
            {
                FAClickableSpan<FAEntity> faClickableSpan;
                foreach (var mention in mentions ?? Enumerable.Empty<RichTextMention>())
                {
                    faClickableSpan = new FAClickableSpan<FAEntity>(MentionColor, MentionFont, mention.Mention);
                    // Each foreach iteration has its own mention variable, so every span reports
                    // its own entity rather than the last one.
                    faClickableSpan.Click += (FAEntity obj) =>
                    {
                        MentionClick?.Invoke(mention.Mention);
                    };
                    // EndIndex is inclusive, hence the +1. For example, a mention at 5..9 gets a
                    // span over [5, 10).
                    str.SetSpan(faClickableSpan, mention.StartIndex, mention.EndIndex + 1, SpanTypes.ExclusiveExclusive);
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining mentions from being applied. Spans already set
                // are kept, and the text is still assigned.
                RenvaRexLogger.Instance.Exception(ex);
            }

            TextFormatted = str;

            if (_textView.MaxLines < 10000)
                _textView.Post(new Java.Lang.Runnable(() =>
                {
                    // This runs after layout so LineCount is known. The result is cut at the end
                    // of the last allowed line (index MaxLines - 1), then 3 chars are dropped and "..." is appended.
                    // The mentions are re-applied through the same method, which can post again
                    // until the text fits.
                    if (_textView.LineCount > _textView.MaxLines)
                    {
                        var lastChrOfLine = _textView.Layout.GetLineEnd(_textView.MaxLines - 1);
                        var spannableStringBuilder = new SpannableStringBuilder();
                        // For example, if the last allowed line ends at 80, chars 0..76 are kept
                        // and "..." brings the length back to 80.
                        spannableStringBuilder.Append(TextFormatted.SubSequenceFormatted(0, lastChrOfLine - 3));
                        spannableStringBuilder.Append("...");
                        CreateText(spannableStringBuilder, mentions);
                    }
                }));
        }
    }
}
