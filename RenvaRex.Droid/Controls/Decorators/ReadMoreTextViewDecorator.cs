/*
 * Adds a "see more / see less" toggle to a TextView. Line limiting only applies while IsExpandable
 * is true. Otherwise text and max lines pass straight through to the view. In expandable mode the
 * full text is kept in _text, and RefreshLineEndIndex reads where the last allowed line starts and
 * ends. GetTrimmedText then builds either the cut text, with "... " and the collapsed link, or the
 * full text with the expanded link. ReadMoreClickableSpan covers that link, and clicking it flips
 * ReadMore, re-renders and calls the callbacks.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using RenvaRex.Core;
using RenvaRex.Core.Resources;
using ICharSequence = Java.Lang.ICharSequence;

namespace RenvaRex.Droid.Controls.Decorators
{
    public class ReadMoreTextViewDecorator : BaseTextViewDecorator, ViewTreeObserver.IOnGlobalLayoutListener
    {
        ICharSequence _text;
        TextView.BufferType _bufferType;
        const int INVALID_END_INDEX = -1;
        const string ELLIPSIZE = "... ";
        ReadMoreClickableSpan _viewMoreSpan;
        public Color ColorClickableText { get; set; }
        public string TrimCollapsedText { get; set; }
        public string TrimExpandedText { get; set; }
        int _maxLines;
        bool _isExpandable;
        int _lineEndIndex;
        int _lineStartIndex;

        public bool ShowTrimExpandedText { get; set; } = true;
        public bool ReadMore { get; set; } = true;
        public override string Text
        {
            get => base.Text;
            set => SetText(value != null ? new Java.Lang.String(value) : null, TextView.BufferType.Normal);
        }

        public override ICharSequence TextFormatted
        {
            get => base.TextFormatted;
            set => SetText(value, TextView.BufferType.Normal);
        }

        public bool IsExpandable
        {
            get => _isExpandable;
            set
            {
                _isExpandable = value;
                if (_isExpandable)
                {
                    // Stores the view's own limit in _maxLines and sets the view's limit to 0.
                    // From then on the decorator, not the TextView, decides where the text is cut.
                    _maxLines = _textView.MaxLines;
                    _textView.SetMaxLines(0);
                }
                else if (_maxLines > 0 && _textView.MaxLines == 0)
                {
                    // Now that IsExpandable is false, SetMaxLines passes the saved limit back to
                    // the TextView.
                    SetMaxLines(_maxLines);
                }
            }
        }

        public void SetMaxLines(int maxLines)
        {
            if (IsExpandable)
            {
                // Line bounds are recomputed only when the limit actually changes.
                var isDifferentMaxLines = _maxLines != maxLines;
                _maxLines = maxLines;
                if (isDifferentMaxLines)
                    RefreshLineEndIndex();
            }
            else
            {
                _textView.SetMaxLines(maxLines);
            }
        }

        public event Action<bool> ToggleModeClick;
        public Action<bool> AfterToggleModeSetText { get; set; }
        public Action AfterGlobalLayout { get; set; }

        public ReadMoreTextViewDecorator(Context context, TextView textView) : base(textView)
        {
            TrimCollapsedText = " " + Strings.SeeMore;
            TrimExpandedText = " " + Strings.SeeLess;
            ColorClickableText = new Color(ContextCompat.GetColor(context, Resource.Color.fa_red));
            _viewMoreSpan = new ReadMoreClickableSpan(this);
            // The listener removes itself on its first call, so the layout-based trim runs only
            // once. Later changes depend on SetText and SetMaxLines.
            _textView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            SetText();
        }

        public void SetText()
        {
            if (IsExpandable)
            {
                // Renders from _text and _bufferType, which are filled in by the two-argument
                // SetText. LinkMovementMethod is needed for the clickable span to receive taps.
                _textView.SetText(GetDisplayableText(), _bufferType);
                _textView.MovementMethod = LinkMovementMethod.Instance;
                _textView.SetHighlightColor(Color.Transparent);
            }
        }

        ICharSequence GetDisplayableText()
        {
            return GetTrimmedText(_text);
        }
        public void SetText(ICharSequence text, TextView.BufferType type)
        {
            if (IsExpandable)
            {
                if (text != _text)
                {
                    // Copies into a SpannableString so the later builders can slice it. Null, or a
                    // wrapper with a zero handle, becomes empty text.
                    _text = text != null && text.Handle != IntPtr.Zero ?
                        new SpannableString(text) : new SpannableString(String.Empty);
                    _bufferType = type;
                    // The untrimmed text is shown first, then line bounds are measured, and then
                    // SetText() replaces it with the trimmed version.
                    _textView.SetText(text, type);
                    RefreshLineEndIndex();
                    SetText();
                }
            }
            else
            {
                _textView.SetText(text, type);
            }
        }

        ICharSequence GetTrimmedText(ICharSequence text)
        {
            // A _lineEndIndex of -1 or 0 means the text fits or has not been measured, so the text
            // is returned unchanged. In ReadMore mode trimming also requires the layout to have
            // more lines than _maxLines.
            if (text != null && _lineEndIndex > 0)
            {
                if (ReadMore)
                {
                    if (_textView.Layout.LineCount > _maxLines)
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
        ICharSequence UpdateCollapsedText()
        {
            try
            {
                var endIndex = _text.Length();
                // Reserves room for the ellipsis, the link text and one extra char. For example,
                // with a line end of 120 and a 9-char TrimCollapsedText the cut is 120 - (4 + 9 +
                // 1) = 106. If that falls before the last line's start, the cut is made at the
                // line end instead.
                var trimmedEndIndex = _lineEndIndex - (ELLIPSIZE.Length + TrimCollapsedText.Length + 1);
                if (trimmedEndIndex < _lineStartIndex)
                    endIndex = _lineEndIndex;
                else
                    endIndex = trimmedEndIndex;
                // Drops trailing newlines and spaces so the ellipsis sits directly after visible
                // text.
                while (endIndex - 1 > 0 && _text.CharAt(endIndex - 1) == '\n' || _text.CharAt(endIndex - 1) == ' ')
                {
                    endIndex--;
                }
                var spanableStringBuilder = new SpannableStringBuilder(_text, 0, endIndex).Append(ELLIPSIZE).Append(TrimCollapsedText) as SpannableStringBuilder;
                return AddClickableSpan(spanableStringBuilder, TrimCollapsedText);
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
            // On failure null is returned, and SetText passes that on to the TextView.
            return null;
        }
        ICharSequence UpdateExpandedText()
        {
            if (ShowTrimExpandedText)
            {
                var text = new SpannableStringBuilder(_text, 0, _text.Length());
                var spanableStringBuilder = text.Append(TrimExpandedText) as SpannableStringBuilder;
                return AddClickableSpan(spanableStringBuilder, TrimExpandedText);
            }
            return _text;
        }
        ICharSequence AddClickableSpan(SpannableStringBuilder spanableStringBuilder, string trimText)
        {
            // The span covers exactly the trailing trimText chars. ExclusiveExclusive keeps text
            // inserted at either edge outside the link. The same span instance is reused for both
            // modes.
            spanableStringBuilder.SetSpan(_viewMoreSpan, spanableStringBuilder.Length() - trimText.Length, spanableStringBuilder.Length(), SpanTypes.ExclusiveExclusive);
            return spanableStringBuilder;
        }

        public void OnGlobalLayout()
        {
            _textView.ViewTreeObserver?.RemoveOnGlobalLayoutListener(this);
            if (IsExpandable)
            {
                RefreshLineEndIndex();
                SetText();
                AfterGlobalLayout?.Invoke();
            }
        }
        void RefreshLineEndIndex()
        {
            try
            {
                // A limit of 0 leaves the previous line bounds in place.
                if (_maxLines == 0)
                {
                    return;
                }

                if (_maxLines > 0 && _textView.LineCount >= _maxLines)
                {
                    // Reads the bounds of the last allowed line: with _maxLines of 3 that is line
                    // index 2. If the text has fewer lines than the limit, -1 is stored and no
                    // trimming happens.
                    _lineEndIndex = _textView.Layout.GetLineEnd(_maxLines - 1);
                    _lineStartIndex = _textView.Layout.GetLineStart(_maxLines - 1);
                }
                else
                {
                    _lineEndIndex = INVALID_END_INDEX;
                }
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }

        internal void ToggleMode()
        {
            // Only flips the state and notifies listeners. Rendering the new state is left to the
            // caller, as OnClick does.
            ReadMore = !ReadMore;
            ToggleModeClick?.Invoke(ReadMore);
        }
    }

    public class ReadMoreClickableSpan : ClickableSpan
    {
        ReadMoreTextViewDecorator _readMoreTextView;

        public ReadMoreClickableSpan(ReadMoreTextViewDecorator readMoreTextView)
        {
            _readMoreTextView = readMoreTextView;
        }

        /// <summary>
        /// Runs in order: toggle the mode, rebuild the text for the new mode, then report the new
        /// ReadMore value.
        /// </summary>
        public override void OnClick(View widget)
        {
            _readMoreTextView.ToggleMode();
            _readMoreTextView.SetText();
            _readMoreTextView.AfterToggleModeSetText?.Invoke(_readMoreTextView.ReadMore);
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            // The base method is not called, so only the color changes and the default link
            // underline is not applied.
            ds.Color = _readMoreTextView.ColorClickableText;
        }
    }
}
