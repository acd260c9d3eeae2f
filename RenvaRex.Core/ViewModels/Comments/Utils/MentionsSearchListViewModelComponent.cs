/*
 * Backs a mentions search list in the editor. The search component is initialised with this object
 * in the constructor. SearchCommand hands each term to the component as a delayed search with a
 * fresh cancellation token and cancels the previous one. SearchCancelCommand cancels the running
 * search and clears through the component. Suggestions raises change notifications when set, and
 * only one current token source is kept at a time.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Search;
using RenvaRex.Core.ViewModels.Comments.Components;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.CreateContent;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Comments.Utils
{
    public class MentionsSearchListViewModelComponent : MvxNotifyPropertyChanged, IMentionsSearchListViewModelComponent, IAliveViewModel
    {
        private readonly IMentionsSearchViewModelComponent _searchViewModelComponent;
        
        protected IEnumerable<Suggestion> _suggestions;
        protected bool _reachedDataEnd;

        private CancellationTokenSource _cancellationTokenSource;
        
        public List<Suggestion> InitialSuggestions { get; set; }
        public IEnumerable<Suggestion> Suggestions
        {
            get => _suggestions;
            set => SetProperty(ref _suggestions, value);
        }
        public string SearchTerm { get; set; }
        public IMvxCommand<string> SearchCommand { get; }
        public IMvxCommand SearchCancelCommand { get; }

        /// <summary>
        /// The list lives as long as the editor that holds it, so its work is never cancelled from here.
        /// </summary>
        public CancellationToken AliveToken => CancellationToken.None;
        
        public MentionsSearchListViewModelComponent(IMentionsSearchViewModelComponent searchViewModelComponent)
        {
            _searchViewModelComponent = searchViewModelComponent;
            _searchViewModelComponent.Initialize(this);

            SearchCommand = new FAMvxCommand<string>(Search);
            SearchCancelCommand = new FAMvxAsyncCommand(CancelSearch);
        }

        private void Search(string searchTerm)
        {
            // The old source is cancelled only after the replacement search has been handed its
            // new token, so the previous search stops once its successor is queued.
            var oldCancellationTokenSource = _cancellationTokenSource;
            _cancellationTokenSource = new CancellationTokenSource();

            var args = new MentionSearchArgs
            {
                SearchTerm = searchTerm
            };
            
            _searchViewModelComponent.SearchDelayed(args, null, _cancellationTokenSource.Token);
            
            oldCancellationTokenSource?.Cancel();
        }
        
        private async Task CancelSearch()
        {
            // Cancels the running search, then clears with a new token, so the clear is not
            // stopped by the cancellation just made.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();

            await _searchViewModelComponent.ClearAsync(_cancellationTokenSource.Token);
        }
    }
}
