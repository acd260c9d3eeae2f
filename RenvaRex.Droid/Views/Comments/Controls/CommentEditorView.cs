/*
 * Builds the comment editor from an inflated layout and relays clicks and mention events from its
 * parts as its own events. The rich editor reports when a mention query starts and ends; this view
 * shows or hides the suggestion list and passes the query on. Whoever handles the query sets
 * Suggestions, which fills the list the adapter reads. A picked suggestion comes back through
 * SuggestionSelected, which writes the mention into the editor and hides the list.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Text;
using RenvaRex.Droid.Controls.RichEditor;
using RenvaRex.Droid.Controls.RichEditor.Utils;

namespace RenvaRex.Droid.Views.Comments.Controls
{
    /// <summary>
    /// The comment editor: a rich editor with mention suggestions under it, buttons to attach a
    /// photo or a GIF and to remove it, and Cancel and Post. Each button raises its event; the
    /// suggestions show while a mention is being typed.
    /// </summary>
    public class CommentEditorView : LinearLayout, MentionSuggestionsView.IOnSuggestionSelectedListener
    {
        /// <summary>
        /// The same list instance is given to the adapter in the constructor and is only filled in
        /// place, never replaced, so the adapter always reads its current contents.
        /// </summary>
        private readonly List<Suggestion> _suggestions = new List<Suggestion>();
        private RichEditorView _editor;
        private RecyclerView _suggestionsList;
        private MentionSuggestionsAdapter _suggestionsAdapter;

        public event EventHandler<SuggestionQueryEventArgs> OnSuggestionQuery;

        public event EventHandler OnSuggestionQueryEnd;

        public event EventHandler OnPickMedia;

        public event EventHandler OnPickGiphy;

        public event EventHandler OnRemoveMedia;

        public event EventHandler Cancel;

        public event EventHandler PostText;

        /// <summary>
        /// The suggestions for the mention being typed; null clears them.
        /// </summary>
        public List<Suggestion> Suggestions
        {
            // Returns a copy, so changes to the returned list do not reach the adapter.
            get => new List<Suggestion>(_suggestions);
            set
            {
                _suggestions.Clear();
                if (value != null)
                {
                    _suggestions.AddRange(value);
                }

                // The adapter holds this same list but is not told when it changes; without this
                // call its rows would show the old suggestions.
                _suggestionsAdapter.NotifyDataSetChanged();
            }
        }

        public RichText RichText
        {
            get => _editor.RichText;
            set => _editor.RichText = value;
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object; it inflates no layout and leaves
        /// the fields unset.
        /// </summary>
        public CommentEditorView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CommentEditorView(Context context) : this(context, null)
        {
        }

        public CommentEditorView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            // Inflating with this as root and attach set to true puts the layout's views inside
            // this LinearLayout, so the FindViewById calls below find them.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_comment_editor, this, true);

            _editor = FindViewById<RichEditorView>(Resource.Id.commentEditor_editor);
            _suggestionsList = FindViewById<RecyclerView>(Resource.Id.commentEditor_suggestions);
            _suggestionsList.SetLayoutManager(new LinearLayoutManager(context));
            _suggestionsAdapter = new MentionSuggestionsAdapter(context, _suggestions, this);
            _suggestionsList.SetAdapter(_suggestionsAdapter);
            // Stays hidden until the editor reports a mention query.
            _suggestionsList.Visibility = ViewStates.Gone;

            _editor.SuggestionQuery += Editor_SuggestionQuery;
            _editor.SuggestionQueryEnd += Editor_SuggestionQueryEnd;

            // Each button only raises its matching event with this view as sender; the handling is
            // left to subscribers.
            FindViewById<View>(Resource.Id.commentEditor_pickMedia).Click += (sender, e) => OnPickMedia?.Invoke(this, EventArgs.Empty);
            FindViewById<View>(Resource.Id.commentEditor_pickGiphy).Click += (sender, e) => OnPickGiphy?.Invoke(this, EventArgs.Empty);
            FindViewById<View>(Resource.Id.commentEditor_removeMedia).Click += (sender, e) => OnRemoveMedia?.Invoke(this, EventArgs.Empty);
            FindViewById<View>(Resource.Id.commentEditor_cancel).Click += (sender, e) => Cancel?.Invoke(this, EventArgs.Empty);
            FindViewById<View>(Resource.Id.commentEditor_post).Click += (sender, e) => PostText?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The picked suggestion becomes a mention in the editor and the list closes.
        /// </summary>
        public void SuggestionSelected(Suggestion suggestion)
        {
            _editor.SuggestionSelected(suggestion);
            _suggestionsList.Visibility = ViewStates.Gone;
        }

        private void Editor_SuggestionQuery(object sender, SuggestionQueryEventArgs e)
        {
            // The list is shown before the event is raised, so a handler that sets Suggestions
            // fills a list that is already visible.
            _suggestionsList.Visibility = ViewStates.Visible;
            OnSuggestionQuery?.Invoke(this, e);
        }

        private void Editor_SuggestionQueryEnd(object sender, EventArgs e)
        {
            // Hides the list whether the query ended with a pick or not.
            _suggestionsList.Visibility = ViewStates.Gone;
            OnSuggestionQueryEnd?.Invoke(this, e);
        }
    }
}
