/*
 * Shows mention suggestions in a RecyclerView and reports the tapped suggestion to a listener.
 * Each row holder loads the suggestion's name, handle and photo and stores its Id in the row's
 * Tag. The shared click handler reads that Tag back and looks the suggestion up in the list by Id.
 * The lookup uses the current list, so it stays correct after rows are recycled.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Droid.Utilities.Images;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Droid.Controls.RichEditor
{
    public class MentionSuggestionsAdapter : RecyclerView.Adapter
    {
        IList<Suggestion> _suggestions;
        Context _context;
        View _view;
        /// <summary>
        /// These fields refer only to the most recently created row; the click handler uses the
        /// sender instead.
        /// </summary>
        MentionSuggestionViewHolder _viewHolder;
        MentionSuggestionsView.IOnSuggestionSelectedListener _listener;

        public override int ItemCount => _suggestions.Count;

        public MentionSuggestionsAdapter(Context context, IList<Suggestion> suggestions, MentionSuggestionsView.IOnSuggestionSelectedListener listener)
        {
            _suggestions = suggestions;
            _context = context;
            _listener = listener;
        }

        /// <summary>
        /// The base payload overload passes the call on to the two-argument OnBindViewHolder below.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
        {
            base.OnBindViewHolder(holder, position, payloads);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            _view = LayoutInflater.From(_context).Inflate(Resource.Layout.item_rich_editor_mention_suggestion, parent, false);
            _viewHolder = new MentionSuggestionViewHolder(_view);
            // Subscribed once per created holder, not per bind, so recycled rows do not gain extra
            // handlers.
            _viewHolder.ItemView.Click += ItemView_Click;
            return _viewHolder;
        }

        private void ItemView_Click(object sender, EventArgs e)
        {
            string id = (string)(sender as View).Tag;
            // SingleOrDefault gives null when no Id matches and throws when two suggestions share
            // an Id, so Ids are expected to be unique.
            var suggestion = _suggestions.SingleOrDefault(s => s.Id == id);
            // A null suggestion is still passed to the listener.
            _listener?.SuggestionSelected(suggestion);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as MentionSuggestionViewHolder).Bind(_suggestions[position]);
        }
    }

    public class MentionSuggestionViewHolder : RecyclerView.ViewHolder
    {
        public TextView NameTextView { get; set; }
        public TextView UsernameTextView { get; set; }
        public RoundImageView PhotoView { get; set; }
        public MediaLoader PhotoViewLoader { get; }

        public MentionSuggestionViewHolder(View v) : base(v)
        {
            NameTextView = v.FindViewById<TextView>(Resource.Id.mentionSuggestItemDescView);
            UsernameTextView = v.FindViewById<TextView>(Resource.Id.mentionSuggestItemHandleView);
            PhotoView = v.FindViewById<RoundImageView>(Resource.Id.mentionSuggestItemPhotoView);

            // The placeholder is shown when a suggestion has no photo.
            PhotoViewLoader = new MediaLoader.Builder()
                .SetNoImagePlaceholder(Resource.Drawable.ic_account_circle_grey600_24dp)
                .SetImageView(PhotoView)
                .Create();
        }

        public void Bind(Suggestion item)
        {
            NameTextView.Text = item.Description;
            UsernameTextView.Text = item.Handle;
            // Location suggestions keep a square photo; all other entity types are drawn round.
            PhotoView.IsRound = item.Type != EntityType.Location;
            PhotoViewLoader.Image = item.Photo;
            // Read back by ItemView_Click to find the suggestion for this row.
            ItemView.Tag = item.Id;
        }
    }
}
