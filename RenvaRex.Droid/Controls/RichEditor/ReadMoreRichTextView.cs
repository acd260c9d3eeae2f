/*
 * Shows rich text clipped to a line limit, ending in a tappable label that expands it to full
 * length and, once expanded, another label that collapses it again. When expandable, the full text
 * is kept in _text and the line limit in _maxLines, while the base view gets no line limit so it
 * can lay out every line. After layout, RefreshLineEndIndex reads the offsets of the last allowed
 * line. SetText() then builds either a trimmed copy ending in "... " plus the collapsed label, or
 * the full copy plus the expanded label. Postprocess attaches a ReadMoreClickableSpan to that
 * label, and clicking it flips ReadMore and rebuilds the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using RenvaRex.Core;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;

namespace RenvaRex.Droid.Controls.RichEditor
{
    public class ReadMoreRichTextView : RichTextView, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Marks "text fits within the limit", so GetTrimmedText, which needs _lineEndIndex above
        /// zero, leaves the text untrimmed.
        /// </summary>
        private const int INVALID_END_INDEX = -1;
        private const string ELLIPSIZE = "... ";

        /// <summary>
        /// Full, untrimmed text; never null, because SetText swaps null or dead Java handles for an
        /// empty SpannableString.
        /// </summary>
        private Java.Lang.ICharSequence _text = new SpannableString(string.Empty);
        private TextView.BufferType _bufferType;

        private ReadMoreClickableSpan _viewMoreSpan;
        private int _maxLines;
        private bool _isExpandable;
        private int _lineEndIndex;
        private int _lineStartIndex;
        /// <summary>
        /// Set when a trim label has just been appended, and cleared by Postprocess once the
        /// clickable span is attached.
        /// </summary>
        private bool _pendingReadMoreSpan;
        /// <summary>
        /// Holds RichText assigned before a line limit exists; SetMaxLines applies it once the
        /// limit arrives.
        /// </summary>
        private RichText _pendingRichText;

        public Color ColorClickableText { get; set; }
        public bool ShowTrimExpandedText { get; set; } = true;
        public string TrimCollapsedText { get; set; }
        public string TrimExpandedText { get; set; }
        public bool ReadMore { get; set; } = true;

        public event Action<bool> ToggleModeClick;

        public bool IsExpandable
        {
            get => _isExpandable;

            set
            {
                _isExpandable = value;

                // Moves the current limit into _maxLines and hands the base 0, so the line limit
                // is handled here rather than by the base view.
                if (_isExpandable)
                {
                    _maxLines = MaxLines;
                    base.SetMaxLines(0);
                }
                else if (_maxLines > 0 && MaxLines == 0)
                {
                    SetMaxLines(_maxLines);
                }
            }
        }

        public override RichText RichText
        {
            get => base.RichText;

            set
            {
                // Equal text is ignored, which also covers both values being null.
                if (base.RichText?.Text == value?.Text) { return; }

                // Without a limit nothing can be trimmed yet, so the value waits in
                // _pendingRichText.
                if (IsExpandable && _maxLines == 0)
                {
                    _pendingRichText = value;
                    return;
                }

                base.RichText = value;
            }
        }

        public ReadMoreRichTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ReadMoreRichTextView(Context context) : this(context, null)
        {
        }

        public ReadMoreRichTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Leading spaces keep the labels apart from the preceding text and ellipsis.
            TrimCollapsedText = " " + Strings.SeeMore;
            TrimExpandedText = " " + Strings.SeeLess;

            ColorClickableText = new Color(ContextCompat.GetColor(context, Resource.Color.accent));
            _viewMoreSpan = new ReadMoreClickableSpan(this);

            // Removed again in OnGlobalLayout, so it runs only after the first layout, when Layout
            // exists.
            ViewTreeObserver.AddOnGlobalLayoutListener(this);

            if (attrs != null)
            {
                TypedArray a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.ReadMoreRichTextView);

                // Expandable is applied before maxLines so that SetMaxLines stores the limit in
                // _maxLines instead of the base view.
                if (a.HasValue(Resource.Styleable.ReadMoreRichTextView_expandable))
                {
                    IsExpandable = a.GetBoolean(Resource.Styleable.ReadMoreRichTextView_expandable, false);
                }

                if (a.HasValue(Resource.Styleable.ReadMoreRichTextView_maxLines))
                {
                    SetMaxLines(a.GetInt(Resource.Styleable.ReadMoreRichTextView_maxLines, 0));
                }
            }
            // _lineEndIndex is still 0 here, so this shows the untrimmed text.
            SetText();
        }

        public override void SetText(Java.Lang.ICharSequence charSequence, TextView.BufferType type)
        {
            if (IsExpandable)
            {
                // Unchanged text returns early, which stops the base.SetText calls inside
                // SetText() from feeding the same text back through here.
                if (charSequence?.ToString() != _text?.ToString())
                {
                    _text = charSequence != null && charSequence.Handle != IntPtr.Zero ? new SpannableString(charSequence) : new SpannableString(string.Empty);
                    _bufferType = type;

                    // The full text is laid out first so RefreshLineEndIndex can measure its real
                    // lines before trimming.
                    base.SetText(charSequence, type);

                    RefreshLineEndIndex();
                    SetText();
                }
            }
            else
            {
                base.SetText(charSequence, type);
            }
        }

        public override void SetMaxLines(int maxLines)
        {
            if (_isExpandable)
            {
                bool changed = _maxLines != maxLines;
                _maxLines = maxLines;

                // Pending text is applied now that _maxLines is set, so the RichText setter no
                // longer defers it.
                if (_pendingRichText != null)
                {
                    RichText = _pendingRichText;
                    _pendingRichText = null;
                }

                if (changed)
                {
                    RefreshLineEndIndex();
                }
            }
            else
            {
                base.SetMaxLines(maxLines);
            }
        }

        public void SetText()
        {
            if (IsExpandable)
            {
                // Null when UpdateCollapsedText failed; nothing is shown in that case.
                Java.Lang.ICharSequence rawText = GetDisplayableText();

                if (rawText == null || rawText.Handle == IntPtr.Zero) return;

                // Only the collapsed, overflowing state has the ellipsis and label appended.
                bool showingReadMore = Layout == null ? false : Layout.LineCount > _maxLines && ReadMore;

                // Mentions ending at or beyond the visible length are dropped, so none points into
                // the appended ellipsis or label.
                IEnumerable<RichTextMention> mentions = _mentionStorage.Mentions.Where(m => m.EndIndex < GetRawTextLength(rawText, showingReadMore));

                var spannableText = CreateSpannableText(rawText, mentions);

                base.SetText(spannableText, _bufferType);

                SetHighlightColor(Color.Transparent);
            }
        }

        private int GetRawTextLength(Java.Lang.ICharSequence rawText, bool showingReadMore)
        {
            // The appended "... " and collapsed label are subtracted from the length; otherwise
            // the full length is used.
            if (_lineStartIndex > 0 & showingReadMore)
            {
                return rawText.Length() - ELLIPSIZE.Length - TrimCollapsedText.Length;
            }

            return rawText.Length();
        }

        private Java.Lang.ICharSequence GetDisplayableText()
        {
            return GetTrimmedText(_text);
        }

        protected override void Postprocess(SpannableString spannablestring)
        {
            base.Postprocess(spannablestring);

            // Using the flag means the span is attached only to text that actually ends with a
            // label.
            if (_pendingReadMoreSpan)
            {
                _pendingReadMoreSpan = false;
                AddClickableSpan(spannablestring, ReadMore ? TrimCollapsedText : TrimExpandedText);
            }
        }

        private Java.Lang.ICharSequence GetTrimmedText(Java.Lang.ICharSequence text)
        {
            // A _lineEndIndex of 0 (not yet measured) or -1 (fits within the limit) returns the
            // text unchanged.
            if (text != null && _lineEndIndex > 0)
            {
                if (ReadMore)
                {
                    // Collapsed mode trims only when the layout really exceeds the limit;
                    // otherwise the full text is shown with no label.
                    if (Layout.LineCount > _maxLines)
                    {
                        return UpdateCollapsedText();
                    }
                }
                else
                {
                    return UpdateExpandedText();
                }
            }

            return text;
        }

        private int GetTrimEndIndex()
        {
            // One extra character is reserved past the ellipsis and label. Example: line end 120,
            // a 9-character label gives 120 - (4 + 9 + 1) = 106. If the last line starts after
            // 106, the cut moves to the line end (120) instead, keeping that whole line.
            int index = _lineEndIndex - (ELLIPSIZE.Length + TrimCollapsedText.Length + 1);
            int startIndex = index < _lineStartIndex ? _lineEndIndex : index;

            // Backs up over trailing spaces and newlines so the ellipsis follows visible text; it
            // stops at index 1.
            while (startIndex - 1 > 0 && (_text.CharAt(startIndex - 1) == '\n' || _text.CharAt(startIndex - 1) == ' '))
            {
                startIndex--;
            }

            return startIndex;
        }

        private Java.Lang.ICharSequence UpdateCollapsedText()
        {
            try
            {
                // The flag is set first so Postprocess adds the span to the label appended below.
                _pendingReadMoreSpan = true;

                int endIndex = GetTrimEndIndex();
                var fragmentedText = new Android.Text.SpannableStringBuilder();

                fragmentedText.Append(_text.SubSequenceFormatted(0, endIndex));
                fragmentedText.Append(ELLIPSIZE + TrimCollapsedText);

                return fragmentedText;
            }
            catch (Exception exc)
            {
                RenvaRexLogger.Instance.Exception(exc);
                // A null result makes SetText() return without changing the displayed text.
                return null;
            }
        }

        private Java.Lang.ICharSequence UpdateExpandedText()
        {
            var fragmentedText = new Android.Text.SpannableStringBuilder();
            fragmentedText.Append(_text);

            if (ShowTrimExpandedText)
            {
                // The flag is set only when the label is appended, since AddClickableSpan assumes
                // the text ends with it.
                _pendingReadMoreSpan = true;
                fragmentedText.Append(TrimExpandedText);
            }

            return fragmentedText;
        }

        private Java.Lang.ICharSequence AddClickableSpan(ISpannable spanable, string trimText)
        {
            // The span covers the last trimText.Length characters, so the label must be the final
            // text. ExclusiveExclusive keeps text inserted at its edges out of the span.
            spanable.SetSpan(_viewMoreSpan, spanable.Length() - trimText.Length, spanable.Length(), SpanTypes.ExclusiveExclusive);
            return spanable;
        }

        public void OnGlobalLayout()
        {
            // Unregistering makes this run once, after the first layout.
            ViewTreeObserver?.RemoveOnGlobalLayoutListener(this);

            if (IsExpandable)
            {
                RefreshLineEndIndex();
                SetText();
            }
        }

        private void RefreshLineEndIndex()
        {
            try
            {
                // A limit of 0 means no limit yet, and the old indices are kept.
                if (_maxLines == 0) return;

                if (_maxLines > 0 && LineCount >= _maxLines)
                {
                    // Line index _maxLines - 1 is the last line allowed; its start and end offsets
                    // drive GetTrimEndIndex.
                    _lineEndIndex = Layout.GetLineEnd(_maxLines - 1);
                    _lineStartIndex = Layout.GetLineStart(_maxLines - 1);
                }
                else
                {
                    _lineEndIndex = INVALID_END_INDEX;
                }
            }
            catch (Exception exc)
            {
                // Failures are logged and swallowed, leaving the previous indices in place.
                RenvaRexLogger.Instance.Exception(exc);
            }
        }

        internal void ToggleMode()
        {
            ReadMore = !ReadMore;
            // Subscribers get the new ReadMore value; the clicked span then rebuilds the text
            // through SetText().
            ToggleModeClick?.Invoke(ReadMore);
        }
    }

    /// <summary>
    /// One instance per view is reused for both labels; clicking it toggles the mode and redraws
    /// the text.
    /// </summary>
    public class ReadMoreClickableSpan : ClickableSpan
    {
        private ReadMoreRichTextView _ReadMoreRichTextView;

        public ReadMoreClickableSpan(ReadMoreRichTextView ReadMoreRichTextView)
        {
            _ReadMoreRichTextView = ReadMoreRichTextView;
        }

        public override void OnClick(View widget)
        {
            _ReadMoreRichTextView.ToggleMode();
            _ReadMoreRichTextView.SetText();
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            // Only the color is set and the base is not called, so the label gets no underline.
            ds.Color = _ReadMoreRichTextView.ColorClickableText;
        }
    }
}
