/*
 * Carries a suggestion query's search string; the parameterless constructor leaves Query null.
 */
using System;

namespace RenvaRex.Droid.Controls.RichEditor.Utils
{
    public class SuggestionQueryEventArgs : EventArgs
    {
        public string Query { get; }

        public SuggestionQueryEventArgs(string query)
        {
            Query = query;
        }

        public SuggestionQueryEventArgs()
        {
            Query = null;
        }
    }
}
