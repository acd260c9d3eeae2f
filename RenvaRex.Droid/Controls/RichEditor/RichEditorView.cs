using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.ViewModels.Comments.Data;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Controls.RichEditor.Utils;

namespace RenvaRex.Droid.Controls.RichEditor
{
    /// <summary>
    /// A text editor for RichText. Typing "@" after a space or at the start begins a mention query,
    /// reported through SuggestionQuery as it grows and SuggestionQueryEnd when it ends; a picked
    /// suggestion replaces "@query" by the entity's name. Editing inside a mention's name drops
    /// the mention and keeps its text.
    /// </summary>
    public class RichEditorView : AppCompatEditText
    {
        private readonly MentionStorage _mentionStorage = new MentionStorage();
        private readonly RichTextConverter _richTextConverter = new RichTextConverter();
        private string _lastText = string.Empty;
        private bool _isUpdating;
        private int _queryStart = -1;
        private string _query;

        public event EventHandler<RichTextChangedEventArgs> RichTextChanged;

        public event EventHandler<SuggestionQueryEventArgs> SuggestionQuery;

        public event EventHandler SuggestionQueryEnd;

        public Color MentionColor { get; set; }

        /// <summary>
        /// The text in the server's form, "@{id}" for each mention, with the mentioned entities.
        /// </summary>
        public RichText RichText
        {
            get => new RichText
            {
                Text = _richTextConverter.ConvertToServerFormat(Text, _mentionStorage.Mentions),
                Mentions = _mentionStorage.Mentions.Select(m => m.Mention).Distinct().ToList()
            };
            set
            {
                // The same text coming back from the view model leaves the editor and its cursor
                // as they are.
                if (value?.Text == RichText.Text)
                {
                    return;
                }

                _mentionStorage.Clear();
                var (displayMessage, richMentions) = _richTextConverter.ConvertFromServerFormat(new SpannedString(value?.Text ?? string.Empty), value?.Mentions);
                foreach (var mention in richMentions)
                {
                    _mentionStorage.AddMention(mention);
                }

                EndQuery(false);
                ShowText(displayMessage.ToString(), displayMessage.Length());
            }
        }

        public RichEditorView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public RichEditorView(Context context) : this(context, null)
        {
        }

        public RichEditorView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            MentionColor = new Color(ContextCompat.GetColor(context, Resource.Color.fa_red));
            TextChanged += RichEditorView_TextChanged;
        }

        public void SuggestionSelected(ISuggestionListItem suggestion)
        {
            if (suggestion != null)
            {
                InsertMention(suggestion.AsEntity());
            }
        }

        public void SuggestionSelected(Suggestion suggestion)
        {
            if (suggestion != null)
            {
                InsertMention(new FAEntity { Id = suggestion.Id, Description = suggestion.Description, Type = suggestion.Type, Photo = suggestion.Photo });
            }
        }

        /// <summary>
        /// Replaces the "@query" being typed by the entity's name and a space; with no query typed
        /// nothing happens.
        /// </summary>
        private void InsertMention(FAEntity entity)
        {
            if (_queryStart < 0 || string.IsNullOrEmpty(entity?.Description))
            {
                return;
            }

            var text = Text;
            var queryEnd = Math.Min(text.Length, _queryStart + 1 + (_query?.Length ?? 0));
            var mention = new RichTextMention(entity, _queryStart, _queryStart + entity.Description.Length - 1);
            _mentionStorage.InsertMention(mention, text.Substring(_queryStart + 1, queryEnd - _queryStart - 1));
            _mentionStorage.UpdateMentions(mention.EndIndex + 1, 1);

            var newText = text.Substring(0, _queryStart) + entity.Description + " " + text.Substring(queryEnd);
            _queryStart = -1;
            _query = null;
            ShowText(newText, mention.EndIndex + 2);
            RichTextChanged?.Invoke(this, new RichTextChangedEventArgs { RichText = RichText });
        }

        private void ShowText(string text, int cursor)
        {
            var spannable = new SpannableString(text);
            foreach (var mention in _mentionStorage.Mentions.Where(m => m.StartIndex >= 0 && m.EndIndex < text.Length))
            {
                spannable.SetSpan(new FAClickableSpan(MentionColor, null), mention.StartIndex, mention.EndIndex + 1, SpanTypes.ExclusiveExclusive);
            }

            _isUpdating = true;
            try
            {
                TextFormatted = spannable;
                _lastText = text;
                SetSelection(Math.Min(cursor, text.Length));
            }
            finally
            {
                _isUpdating = false;
            }
        }

        /// <summary>
        /// The changed range is found by comparing the old and new text, so one handler serves
        /// typing and text set in code alike.
        /// </summary>
        private void RichEditorView_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_isUpdating)
            {
                return;
            }

            var oldText = _lastText;
            var newText = Text;
            _lastText = newText;

            var prefix = 0;
            while (prefix < oldText.Length && prefix < newText.Length && oldText[prefix] == newText[prefix])
            {
                prefix++;
            }

            var suffix = 0;
            while (suffix < oldText.Length - prefix && suffix < newText.Length - prefix
                   && oldText[oldText.Length - 1 - suffix] == newText[newText.Length - 1 - suffix])
            {
                suffix++;
            }

            var removed = oldText.Length - prefix - suffix;
            var added = newText.Length - prefix - suffix;

            // A mention touched by the change is dropped; its remaining text stays as plain text.
            foreach (var mention in _mentionStorage.Mentions.Where(m => m.StartIndex < prefix + removed && m.EndIndex >= prefix))
            {
                _mentionStorage.DeleteMention(mention);
            }
            _mentionStorage.UpdateMentions(prefix + removed, added - removed);

            UpdateQuery(newText, prefix + added);
            RichTextChanged?.Invoke(this, new RichTextChangedEventArgs { RichText = RichText });
        }

        /// <summary>
        /// Looks back from the cursor for an "@" at the start or after whitespace, with no
        /// whitespace and no mention between it and the cursor.
        /// </summary>
        private void UpdateQuery(string text, int cursor)
        {
            var at = -1;
            for (var i = cursor - 1; i >= 0; i--)
            {
                if (char.IsWhiteSpace(text[i]) || _mentionStorage.IsMentionAtIndex(i))
                {
                    break;
                }

                if (text[i] == '@' && (i == 0 || char.IsWhiteSpace(text[i - 1])))
                {
                    at = i;
                    break;
                }
            }

            if (at < 0)
            {
                EndQuery(true);
                return;
            }

            _queryStart = at;
            _query = text.Substring(at + 1, cursor - at - 1);
            SuggestionQuery?.Invoke(this, new SuggestionQueryEventArgs(_query));
        }

        private void EndQuery(bool notify)
        {
            if (_queryStart < 0)
            {
                return;
            }

            _queryStart = -1;
            _query = null;
            if (notify)
            {
                SuggestionQueryEnd?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
