/*
 * Connects a mention-search component from the view model to a comment editor, one way. The
 * editor's query events run the component's search and cancel commands. The component's
 * Suggestions are copied into the editor when a component is set and whenever it reports a
 * Suggestions change. The current component is held in _value, and its PropertyChanged handler
 * moves with each new value. Dispose unhooks both the component and the editor events.
 */
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Droid.Controls.RichEditor.Utils;
using RenvaRex.Droid.Views.Comments.Controls;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using System;
using System.ComponentModel;
using System.Linq;

namespace RenvaRex.Droid.CustomBindings
{
    public class CommentEditorMentionSuggestionTargetBinding : MvxTargetBinding<CommentEditorView, MentionsSearchListViewModelComponent>
    {
        /// <summary>
        /// Set once the editor events are attached in the constructor, so Dispose removes them at
        /// most once.
        /// </summary>
        private bool _subscribed;
        private MentionsSearchListViewModelComponent _value;

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public CommentEditorMentionSuggestionTargetBinding(CommentEditorView target) : base(target)
        {
            target.OnSuggestionQuery += View_OnSuggestionQuery;
            target.OnSuggestionQueryEnd += View_OnSuggestionQueryEnd;
            _subscribed = true;
        }

        protected override void SetValue(MentionsSearchListViewModelComponent value)
        {
            // Detach the previous component first; otherwise its later Suggestions changes would
            // keep overwriting this editor's list.
            if (_value != null)
            {
                _value.PropertyChanged -= Value_PropertyChanged;
            }

            _value = value;
            if (_value != null)
            {
                _value.PropertyChanged += Value_PropertyChanged;
            }

            if (Target != null)
            {
                // ToList hands the editor a snapshot. A null component or null Suggestions sets
                // the editor's list to null.
                Target.Suggestions = value?.Suggestions?.ToList();
            }
        }

        private void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Other property changes are ignored. nameof only produces the string "Suggestions"
            // here, so _value is not read.
            if (e.PropertyName is nameof(_value.Suggestions))
            {
                Target.Suggestions = _value?.Suggestions?.ToList();
            }
        }

        private void View_OnSuggestionQuery(object sender, SuggestionQueryEventArgs e)
        {
            // Does nothing when no component has been bound yet.
            _value?.SearchCommand.Execute(e.Query);
        }

        private void View_OnSuggestionQueryEnd(object sender, EventArgs e)
        {
            // Ending a query cancels the component's search. Nothing happens if no component is
            // bound.
            _value?.SearchCancelCommand.Execute();
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            if (isDisposing)
            {
                if (_value != null)
                {
                    _value.PropertyChanged -= Value_PropertyChanged;

                }

                // Dropping the reference stops Value_PropertyChanged and the editor handlers from
                // reaching a disposed binding's component.
                _value = null;
                if (Target != null && _subscribed)
                {
                    Target.OnSuggestionQuery -= View_OnSuggestionQuery;
                    Target.OnSuggestionQueryEnd -= View_OnSuggestionQueryEnd;
                    _subscribed = false;
                }
            }
        }
    }
}
