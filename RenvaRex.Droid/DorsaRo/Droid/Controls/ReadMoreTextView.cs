/*
 * Turns a TextView into a collapsible text once IsExpandable is on: the full text is kept in
 * _text, cut after a saved line limit and followed by an ellipsis and a tappable "see more" label,
 * or shown whole with a "see less" label. While expandable, the real limit lives in _maxLines and
 * the view's own limit stays 0. Setting text stores a copy, lets the base lay it out, reads the
 * last allowed line's start and end offsets, and then shows the trimmed or expanded form. A
 * one-shot layout listener repeats this once real layout exists. ReadMoreClickableSpan colours the
 * label and, on tap, flips ReadMore and redraws.
 */
using Android.Runtime;
using Android.Graphics;
using Android.Widget;
using AndroidX.Core.Content;
using RenvaRex.Core.Resources;
using RenvaRex.Core;
using RenvaRex.Droid;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using System;
using Android.Content;

namespace DorsaRo.Droid.Controls
{
    public class ReadMoreTextView : TextView, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// GetTrimmedText acts only when _lineEndIndex is above 0, so this value (and 0) leave the
        /// text untouched.
        /// </summary>
        private const int INVALID_END_INDEX = -1;
        private const string ELLIPSIZE = "... ";
        /// <summary>
        /// Untrimmed copy; each redraw rebuilds the collapsed or expanded form from it rather than
        /// from what is shown.
        /// </summary>
        private Java.Lang.ICharSequence _text;
        private TextView.BufferType _bufferType;
        private bool _isExpandable = false;
        private ReadMoreClickableSpan _viewMoreSpan;
        /// <summary>
        /// 0 means no limit was captured; RefreshLineEndIndex then leaves both offsets below
        /// unchanged.
        /// </summary>
        private int _maxLines;
        private int _lineEndIndex;
        private int _lineStartIndex;

        public bool ShowTrimExpandedText { get; set; } = true;
        public Color ColorClickableText { get; set; }

        public string TrimCollapsedText { get; set; }
        public string TrimExpandedText { get; set; }
        public bool ReadMore { get; set; } = true;
        public event Action<bool> ToggleModeClick;
        public bool IsExpandable
        {
            get => _isExpandable;
            set
            {
                // Enabling saves the real line limit in _maxLines and sets the TextView's own
                // limit to 0 on the base directly, so the saved limit is kept for trimming.
                _isExpandable = value;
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

        public override void SetMaxLines(int maxLines)
        {
            // While expandable a new limit is only stored, and the offsets are recomputed only if
            // it differs.
            if (_isExpandable)
            {
                var isChanged = _maxLines != maxLines;
                _maxLines = maxLines;
                if (isChanged)
                {
                    RefreshLineEndIndex();
                }
            }
            else
            {
                base.SetMaxLines(maxLines);
            }
        }

        public ReadMoreTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ReadMoreTextView(Context context) : this(context, null) { }
        public ReadMoreTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TrimCollapsedText = " " + Strings.SeeMore;
            TrimExpandedText = " " + Strings.SeeLess;
            ColorClickableText = new Color(ContextCompat.GetColor(context, Resource.Color.msea_green));
            _viewMoreSpan = new ReadMoreClickableSpan(this);
            // OnGlobalLayout removes this listener, so it fires once, after the first layout gives
            // real line offsets.
            ViewTreeObserver.AddOnGlobalLayoutListener(this);
            SetText();
        }

        public void SetText()
        {
            if (IsExpandable)
            {
                base.SetText(GetDisplayableText(), _bufferType);
                // LinkMovementMethod routes taps to the label's ClickableSpan, and the transparent
                // highlight stops the tapped label from being tinted.
                MovementMethod = LinkMovementMethod.Instance;
                SetHighlightColor(Color.Transparent);
            }
        }

        private Java.Lang.ICharSequence GetDisplayableText()
        {
            return GetTrimmedText(_text);
        }

        public override void SetText(Java.Lang.ICharSequence text, TextView.BufferType type)
        {
            if (IsExpandable)
            {
                if (text != _text)
                {
                    // Null text, or text whose Java handle is zero, is stored as an empty string
                    // so later Length and CharAt calls have something to read.
                    _text = text != null && text.Handle != IntPtr.Zero ? new SpannableString(text) : new SpannableString(string.Empty);
                    _bufferType = type;
                    // Order matters: the base lays out the full text first, RefreshLineEndIndex
                    // reads that layout's offsets, and only then is the trimmed form shown.
                    base.SetText(text, type);
                    RefreshLineEndIndex();
                    SetText();
                }
            }
            else
            {
                base.SetText(text, type);
            }
        }

        private Java.Lang.ICharSequence GetTrimmedText(Java.Lang.ICharSequence text)
        {
            if (text != null && _lineEndIndex > 0)
            {
                if (ReadMore)
                {
                    // Collapsed mode trims only when the layout has more lines than the limit;
                    // otherwise the full text appears with no label.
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

        private Java.Lang.ICharSequence UpdateCollapsedText()
        {
            try
            {
                int end = _text.Length();
                // Reserves room for the ellipsis, the label and one character: with the last line
                // at offsets 90–120, ELLIPSIZE of 4 and a 9-character label, 120 - 14 = 106 ≥ 90,
                // so the cut is at 106; if that line started at 110, the cut falls back to 120.
                int startIndexForSpanning = _lineEndIndex - (ELLIPSIZE.Length + TrimCollapsedText.Length + 1);
                if (startIndexForSpanning >= _lineStartIndex)
                {
                    end = startIndexForSpanning;
                }
                else
                {
                    end = _lineEndIndex;
                }

                // Drops trailing newlines and spaces so the ellipsis follows the last visible
                // character.
                while ((end - 1 > 0 && _text.CharAt(end - 1) == '\n') || _text.CharAt(end - 1) == ' ')
                {
                    end--;
                }
                var s = new SpannableStringBuilder(_text, 0, end).Append(ELLIPSIZE).Append(TrimCollapsedText) as SpannableStringBuilder;
                return AddClickableSpan(s, TrimCollapsedText);
            }
            catch (Exception exception)
            {
                RenvaRexLogger.Instance.Exception(exception);
                return null;
            }
        }

        private Java.Lang.ICharSequence UpdateExpandedText()
        {
            if (ShowTrimExpandedText)
            {
                var s = new SpannableStringBuilder(_text, 0, _text.Length()).Append(TrimExpandedText) as SpannableStringBuilder;
                return AddClickableSpan(s, TrimExpandedText);
            }
            return _text;
        }

        private Java.Lang.ICharSequence AddClickableSpan(SpannableStringBuilder spanableStringBuilder, string trimText)
        {
            // The span covers only the appended label, not the ellipsis; ExclusiveExclusive keeps
            // text inserted at either edge out of it.
            spanableStringBuilder.SetSpan(_viewMoreSpan, spanableStringBuilder.Length() - trimText.Length, spanableStringBuilder.Length(), SpanTypes.ExclusiveExclusive);
            return spanableStringBuilder;
        }

        public void OnGlobalLayout()
        {
            // Removed first so later layouts, including one caused by SetText below, do not run
            // this again.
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
                if (_maxLines == 0)
                {
                    return;
                }
                else if (_maxLines > 0 && LineCount >= _maxLines)
                {
                    _lineEndIndex = Layout.GetLineEnd(_maxLines - 1);
                    _lineStartIndex = Layout.GetLineStart(_maxLines - 1);
                }
                else
                {
                    _lineEndIndex = ReadMoreTextView.INVALID_END_INDEX;
                }
            }
            catch (Exception exception)
            {
                RenvaRexLogger.Instance.Exception(exception);
            }

        }

        internal void ToggleMode()
        {
            // Subscribers get the new ReadMore value (true means collapsed); redrawing is left to
            // the caller.
            ReadMore = !ReadMore;
            ToggleModeClick?.Invoke(ReadMore);
        }
    }

    public class ReadMoreClickableSpan : ClickableSpan
    {
        private readonly ReadMoreTextView _readMoreTextView;

        public ReadMoreClickableSpan(ReadMoreTextView readMoreTextView) { _readMoreTextView = readMoreTextView; }

        public override void OnClick(View widget)
        {
            _readMoreTextView.ToggleMode();
            _readMoreTextView.SetText();
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            // Only the colour is set and the base call is skipped, so the label is not underlined
            // as ClickableSpan does by default.
            ds.Color = _readMoreTextView.ColorClickableText;
        }
    }
}
