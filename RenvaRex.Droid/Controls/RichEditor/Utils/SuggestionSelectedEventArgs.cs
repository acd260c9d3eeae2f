/*
 * Carries the chosen suggestion list item from the suggestions view to listeners such as
 * SuggestionManager.
 */
using System;
using RenvaRex.Core.ViewModels.Comments.Data;

namespace RenvaRex.Droid.Controls.RichEditor.Utils
{
    public class SuggestionSelectedEventArgs : EventArgs
    {
        public ISuggestionListItem Suggestion { get; }

        public SuggestionSelectedEventArgs(ISuggestionListItem suggestion)
        {
            Suggestion = suggestion;
        }
    }
}
