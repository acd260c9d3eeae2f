using System.Collections.Generic;
using MvvmCross.Commands;
using RenvaRex.Core.Models.RichEditor;

namespace RenvaRex.Core.ViewModels.CreateContent
{
    /// <summary>
    /// The mention suggestions shown while writing content: the suggestions known beforehand, the
    /// current results for the typed term, and the commands to search or stop searching.
    /// </summary>
    public interface IMentionsSearchListViewModelComponent
    {
        List<Suggestion> InitialSuggestions { get; set; }

        IEnumerable<Suggestion> Suggestions { get; set; }

        string SearchTerm { get; set; }

        IMvxCommand<string> SearchCommand { get; }

        IMvxCommand SearchCancelCommand { get; }
    }
}
