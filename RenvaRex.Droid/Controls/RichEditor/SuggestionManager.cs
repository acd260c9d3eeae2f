/*
 * Connects a RichEditorView's mention queries to a MentionSuggestionsView through a view model
 * component. RichEditor_SuggestionQuery stores the query in _possibleMention and starts a search.
 * Ending the query or picking a suggestion clears it. Every event then calls
 * TriggeVisiblityShouldChange, which raises OnSuggestionVisiblityShouldChange only when the
 * computed visibility actually flips. The component must be assigned before query events arrive,
 * because the handlers use it without a null check. AddEventHandlers and RemoveEventHandlers
 * bracket the subscriptions.
 */
using System;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Comments.Data;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Droid.Controls.RichEditor.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Droid.Controls.RichEditor
{
    public class SuggestionManager
    {
        private readonly RichEditorView _richEditor;
        private readonly MentionSuggestionsView _suggestionsView;
        private ISuggestionsViewModelComponent _suggestionsViewModelComponent;
        private string _possibleMention;
        /// <summary>
        /// Last visibility reported, used to suppress repeated events with the same value.
        /// </summary>
        private bool _display;

        public event EventHandler<VisibilityEventArgs> OnSuggestionVisiblityShouldChange;

        public ISuggestionsViewModelComponent SuggestionsViewModelComponent
        {
            get => _suggestionsViewModelComponent;
            set
            {
                // The handler is moved from the old component to the new one so the old one stops
                // triggering visibility checks.
                if (_suggestionsViewModelComponent != null)
                {
                    _suggestionsViewModelComponent.OnPossibleMentionWillBeIgnored -= SuggestionsViewModelComponent_OnPossibleMentionWillBeIgnored;
                }

                _suggestionsViewModelComponent = value;
                // The value is dereferenced directly, so assigning null throws.
                _suggestionsView.Suggestions = _suggestionsViewModelComponent.Suggestions;
                _suggestionsView.SearchTags = _suggestionsViewModelComponent.SearchTags;
                _suggestionsView.TagSelectedCommand = _suggestionsViewModelComponent.TagSelectedCommand;
                _suggestionsView.PaginateCommand = _suggestionsViewModelComponent.RequestMoreDataCommand;

                _suggestionsViewModelComponent.OnPossibleMentionWillBeIgnored += SuggestionsViewModelComponent_OnPossibleMentionWillBeIgnored;
            }
        }

        public bool IsEmptyMessageHidden
        {
            get => _suggestionsView.IsEmptyMessageHidden;

            set
            {
                _suggestionsView.IsEmptyMessageHidden = value;
                // Showing the empty message switches the searching message off so both are never
                // visible together.
                if (!value)
                {
                    _suggestionsView.ShowSearchingMessage = false;
                }
            }
        }

        public ActionMessageModel EmptyMessage
        {
            get => _suggestionsView.EmptyMessage;
            set => _suggestionsView.EmptyMessage = value;
        }

        public bool ShowSearchingMessage
        {
            get => _suggestionsView.ShowSearchingMessage;
            set
            {
                // While the empty message is visible, requests to change the searching message are
                // ignored.
                if (IsEmptyMessageHidden)
                {
                    _suggestionsView.ShowSearchingMessage = value;
                }
            }
        }

        public string SearchingMessage
        {
            get => _suggestionsView.SearchingMessage;
            set => _suggestionsView.SearchingMessage = value;
        }

        /// <summary>
        /// A non-null query means a mention search is in progress; both a query end and a selection
        /// reset it to null.
        /// </summary>
        private bool IsProcessing => _possibleMention != null;

        public SuggestionManager(RichEditorView richEditor, MentionSuggestionsView suggestionsView)
        {
            _richEditor = richEditor;
            _suggestionsView = suggestionsView;
        }

        private void SuggestionsView_SuggestionSelected(object sender, SuggestionSelectedEventArgs e)
        {
            _richEditor.SuggestionSelected(e.Suggestion);
            // Clearing the query makes the next check compute hidden.
            _possibleMention = null;

            TriggeVisiblityShouldChange();
        }

        private void RichEditor_SuggestionQueryEnd(object sender, EventArgs e)
        {
            _possibleMention = null;
            // Cancels the running search so later results do not arrive after the query is gone.
            _suggestionsViewModelComponent.SearchCancelCommand.Execute();

            TriggeVisiblityShouldChange();
        }

        private void RichEditor_SuggestionQuery(object sender, SuggestionQueryEventArgs e)
        {
            _possibleMention = e.Query;
            _suggestionsViewModelComponent.SearchCommand.Execute(e.Query);

            TriggeVisiblityShouldChange();
        }

        /// <summary>
        /// Only a recheck is done, since the component's ShouldDisplay may have changed.
        /// </summary>
        private void SuggestionsViewModelComponent_OnPossibleMentionWillBeIgnored(object sender, PossingMentionEventArgs e)
        {
            TriggeVisiblityShouldChange();
        }

        void TriggeVisiblityShouldChange()
        {
            // Shown only while a query is active and the component wants it shown.
            bool display = IsProcessing && _suggestionsViewModelComponent.ShouldDisplay;

            if (display == _display) { return; }

            _display = display;

            if (!_display)
            {
                // Hiding clears the selected tag; showing resets the tag list scroll to the start.
                _suggestionsViewModelComponent.ClearTagCommand?.ExecuteIfPossible();
            }
            else
            {
                _suggestionsView?.ResetTagsScroll();
            }

            OnSuggestionVisiblityShouldChange?.Invoke(this, new VisibilityEventArgs(display));
        }

        public void AddEventHandlers()
        {
            _richEditor.SuggestionQuery += RichEditor_SuggestionQuery;
            _richEditor.SuggestionQueryEnd += RichEditor_SuggestionQueryEnd;
            _suggestionsView.SuggestionSelected += SuggestionsView_SuggestionSelected;
            if (_suggestionsViewModelComponent != null)
            {
                // Removing before adding keeps repeated calls from subscribing the handler twice.
                _suggestionsViewModelComponent.OnPossibleMentionWillBeIgnored -= SuggestionsViewModelComponent_OnPossibleMentionWillBeIgnored;
                _suggestionsViewModelComponent.OnPossibleMentionWillBeIgnored += SuggestionsViewModelComponent_OnPossibleMentionWillBeIgnored;
            }
        }

        public void RemoveEventHandlers()
        {
            _richEditor.SuggestionQuery -= RichEditor_SuggestionQuery;
            _richEditor.SuggestionQueryEnd -= RichEditor_SuggestionQueryEnd;
            _suggestionsView.SuggestionSelected -= SuggestionsView_SuggestionSelected;
            if (_suggestionsViewModelComponent != null)
            {
                _suggestionsViewModelComponent.OnPossibleMentionWillBeIgnored -= SuggestionsViewModelComponent_OnPossibleMentionWillBeIgnored;
            }
        }

        public class VisibilityEventArgs
        {
            public bool Display { get; }

            public VisibilityEventArgs(bool display)
            {
                Display = display;
            }
        }
    }
}
