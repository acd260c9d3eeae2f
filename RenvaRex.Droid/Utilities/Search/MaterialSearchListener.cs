/*
 * Bridges MaterialSearchView callbacks to view model commands. Text changes and submits run
 * SearchCommand, opening the view runs SearchClikedCommand, and closing it runs
 * CancelSearchCommand. Each call is null-conditional, so a missing view model or command is
 * ignored.
 */
using System;
using Java.Lang;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Droid.Utilities.Search
{
    public class MaterialSearchListener : global::Java.Lang.Object,
            global::Com.Miguelcatalan.Materialsearchview.MaterialSearchView.IOnQueryTextListener,
            global::Com.Miguelcatalan.Materialsearchview.MaterialSearchView.ISearchViewListener
    {
        /// <summary>
        /// Stays true until a non-empty query arrives, so empty text that comes before that is not
        /// sent as a search.
        /// </summary>
        private bool _isFirstSearch = true;

        public MaterialSearchListener()
        {
        }

        public MaterialSearchListener(ISearchableActionsViewModel searchableViewModel)
        {
            SearchableViewModel = searchableViewModel;
        }

        public ISearchableActionsViewModel SearchableViewModel { get; set; }

        public bool OnQueryTextChange(string p0)
        {
            // Empty text before any real query is dropped. Once a query has been typed, clearing
            // it to empty does run SearchCommand with an empty string. Returning true marks the
            // event as handled.
            if (_isFirstSearch && string.IsNullOrEmpty(p0))
                return true;

            _isFirstSearch = false;
            SearchableViewModel?.SearchCommand?.Execute(p0);
            return true;
        }

        public bool OnQueryClear()
        {
            return true;
        }

        public bool OnQueryTextSubmit(string p0)
        {
            // Submit takes the same path as a text change, including the first-search check.
            return OnQueryTextChange(p0);
        }

        public void OnSearchViewClosed()
        {
            SearchableViewModel?.CancelSearchCommand?.Execute();
        }

        public void OnSearchViewShown()
        {
            SearchableViewModel?.SearchClikedCommand?.Execute();
        }

        public void OnSubmitButtonClicked()
        {
        }
    }
}
