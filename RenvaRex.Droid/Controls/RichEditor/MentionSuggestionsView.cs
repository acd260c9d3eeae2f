/*
 * A vertical layout with a strip of search tags, a RecyclerView of mention suggestions, an empty
 * message and a searching message, all inflated from one layout. Bound list items are copied into
 * _shownSuggestions as Suggestion rows whenever the collection or the collection itself changes,
 * and the adapter is told to redraw. A tapped row comes back through the listener interface, is
 * matched by Id to its list item and is raised as SuggestionSelected. Tags are rebuilt as views
 * each time SearchTags is set, and nearing the end of the list runs PaginateCommand.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Search;
using RenvaRex.Core.ViewModels.Comments.Data;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Controls.RichEditor.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Droid.Controls.RichEditor
{
    /// <summary>
    /// The mention suggestions under a rich editor: a strip of search tags, the suggested entities,
    /// and a searching or empty message. A tapped suggestion is raised through SuggestionSelected.
    /// </summary>
    public class MentionSuggestionsView : LinearLayout, MentionSuggestionsView.IOnSuggestionSelectedListener
    {
        /// <summary>
        /// Told which suggestion of a MentionSuggestionsAdapter was tapped.
        /// </summary>
        public interface IOnSuggestionSelectedListener
        {
            /// <summary>
            /// Called by MentionSuggestionsAdapter with the Suggestion of the tapped row.
            /// </summary>
            void SuggestionSelected(Suggestion suggestion);
        }

        /// <summary>
        /// The adapter holds this list from construction, so it is cleared and refilled in place
        /// and never replaced.
        /// </summary>
        private readonly List<Suggestion> _shownSuggestions = new List<Suggestion>();
        /// <summary>
        /// The bound collection; its CollectionChanged handler is moved whenever the property is
        /// set again.
        /// </summary>
        private FAObservableCollection<IListItem> _suggestions;
        private IReadOnlyList<ISearchTag> _searchTags;
        private ActionMessageModel _emptyMessage;
        private bool _isEmptyMessageHidden = true;
        private bool _showSearchingMessage;

        private RecyclerView _list;
        private MentionSuggestionsAdapter _adapter;
        private FAListOnScrollListener _scrollListener;
        private HorizontalScrollView _tagsScrollView;
        private LinearLayout _tagsContainer;
        private ActionMessageView _emptyMessageView;
        private TextView _searchingMessageView;

        /// <summary>
        /// Raised with the list item, not the adapter's Suggestion copy.
        /// </summary>
        public event EventHandler<SuggestionSelectedEventArgs> SuggestionSelected;

        public IMvxAsyncCommand<ISearchTag> TagSelectedCommand { get; set; }

        public IMvxAsyncCommand PaginateCommand { get; set; }

        public FAObservableCollection<IListItem> Suggestions
        {
            get => _suggestions;
            set
            {
                if (_suggestions != null)
                {
                    // Unhooking the old collection stops its later changes from rebuilding the new
                    // list.
                    _suggestions.CollectionChanged -= Suggestions_CollectionChanged;
                }

                _suggestions = value;
                if (_suggestions != null)
                {
                    _suggestions.CollectionChanged += Suggestions_CollectionChanged;
                }

                // Rebuilds at once, so a null value empties the list.
                RefreshSuggestions();
            }
        }

        public IReadOnlyList<ISearchTag> SearchTags
        {
            get => _searchTags;
            set
            {
                _searchTags = value;
                // Each set rebuilds all tag views; changes inside the same list object are not
                // seen.
                RefreshTags();
            }
        }

        public bool IsEmptyMessageHidden
        {
            get => _isEmptyMessageHidden;
            set
            {
                _isEmptyMessageHidden = value;
                // Visibility follows the flag alone; it does not look at whether the list is
                // empty.
                _emptyMessageView.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public ActionMessageModel EmptyMessage
        {
            get => _emptyMessage;
            set
            {
                _emptyMessage = value;
                // A null value keeps the message view's last contents.
                if (value == null)
                {
                    return;
                }

                // Each field is copied onto the view, so later changes to the model object are not
                // shown.
                _emptyMessageView.Title = value.Title;
                _emptyMessageView.Message = value.Text;
                _emptyMessageView.ImageName = value.ImageName;
                _emptyMessageView.ImageSize = value.ImageSize;
                _emptyMessageView.ImageStyle = value.ImageStyle;
                _emptyMessageView.Mode = value.Mode;
                _emptyMessageView.MainButtonCommand = value.MainActionCommand;
                _emptyMessageView.MainButtonTitle = value.MainActionText;
                _emptyMessageView.SecondButtonCommand = value.SecondaryActionCommand;
                _emptyMessageView.SecondButtonTitle = value.SecondaryActionText;
            }
        }

        public bool ShowSearchingMessage
        {
            get => _showSearchingMessage;
            set
            {
                _showSearchingMessage = value;
                // Shown independently of the empty message; both can be visible at once.
                _searchingMessageView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public string SearchingMessage
        {
            get => _searchingMessageView.Text;
            set => _searchingMessageView.Text = value;
        }

        public MentionSuggestionsView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MentionSuggestionsView(Context context) : this(context, null)
        {
        }

        public MentionSuggestionsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            LayoutInflater.From(context).Inflate(Resource.Layout.view_mention_suggestions, this, true);

            _tagsScrollView = FindViewById<HorizontalScrollView>(Resource.Id.mentionSuggestions_tagsScroll);
            _tagsContainer = FindViewById<LinearLayout>(Resource.Id.mentionSuggestions_tags);
            _emptyMessageView = FindViewById<ActionMessageView>(Resource.Id.mentionSuggestions_emptyMessage);
            _searchingMessageView = FindViewById<TextView>(Resource.Id.mentionSuggestions_searchingMessage);
            _list = FindViewById<RecyclerView>(Resource.Id.mentionSuggestions_list);

            var layoutManager = new LinearLayoutManager(context);
            _list.SetLayoutManager(layoutManager);
            // This view is passed as the listener, so taps come back to SuggestionSelected below.
            _adapter = new MentionSuggestionsAdapter(context, _shownSuggestions, this);
            _list.SetAdapter(_adapter);

            // Nearing the end of the list asks the view model for the next page.
            _scrollListener = new FAListOnScrollListener(layoutManager);
            // The command is started and not awaited; nothing checks whether a page is already
            // loading.
            _scrollListener.RequestMoreData += () => PaginateCommand?.Execute();
            _list.AddOnScrollListener(_scrollListener);

            // Hidden at start to match _isEmptyMessageHidden being true and _showSearchingMessage
            // being false.
            _emptyMessageView.Visibility = ViewStates.Gone;
            _searchingMessageView.Visibility = ViewStates.Gone;
        }

        public void ResetTagsScroll()
        {
            // The null check covers the Java-reference constructor, which inflates nothing.
            _tagsScrollView?.ScrollTo(0, 0);
        }

        /// <summary>
        /// Maps the tapped row back to the list item it was shown for.
        /// </summary>
        void IOnSuggestionSelectedListener.SuggestionSelected(Suggestion suggestion)
        {
            // Finds the first suggestion item with the tapped row's Id; if none matches, nothing
            // is raised.
            var item = _suggestions?.OfType<ISuggestionListItem>().FirstOrDefault(s => s.Id == suggestion?.Id);
            if (item != null)
            {
                SuggestionSelected?.Invoke(this, new SuggestionSelectedEventArgs(item));
            }
        }

        private void Suggestions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any kind of change, whether an add, remove or reset, rebuilds the whole list.
            RefreshSuggestions();
        }

        private void RefreshSuggestions()
        {
            _shownSuggestions.Clear();
            // Items that are not ISuggestionListItem are skipped, and a null collection gives an
            // empty list.
            foreach (var item in _suggestions?.OfType<ISuggestionListItem>() ?? Enumerable.Empty<ISuggestionListItem>())
            {
                _shownSuggestions.Add(new Suggestion
                {
                    Id = item.Id,
                    Description = item.Name?.ToString(),
                    Handle = item.Handle,
                    Photo = item.Photo,
                    Type = item.Type
                });
            }

            // _adapter is null when the view was made from a Java reference.
            _adapter?.NotifyDataSetChanged();
        }

        private void RefreshTags()
        {
            _tagsContainer.RemoveAllViews();
            // A null tag list is treated as no tags.
            foreach (var tag in _searchTags ?? Array.Empty<ISearchTag>())
            {
                var tagView = new TextView(Context)
                {
                    Text = tag.Name,
                    Selected = tag.Selected
                };
                // Each view captures its own tag; the command is started and not awaited.
                tagView.Click += (sender, args) => TagSelectedCommand?.Execute(tag);
                _tagsContainer.AddView(tagView);
            }

            // The strip is hidden when there are no tags, so it takes no space.
            _tagsScrollView.Visibility = _searchTags?.Any() == true ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
