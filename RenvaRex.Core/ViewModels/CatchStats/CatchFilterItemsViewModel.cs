/*
 * Shows a list of catch-stats options as a navigation screen and returns the chosen ids to its
 * caller. Prepare stores the incoming Parameters and hands the initial selection, header, options
 * and details command to the list component, which Initialize then loads. The component owns the
 * items and the selection state. The toggle, tag, search and details commands delegate to that
 * component or to the details navigation service inside ExecuteProtected. Done closes the screen
 * with the component's selected ids, and the parameters are saved to the state bundle so that a
 * restore can run Prepare again.
 */
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Search;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.CatchStats.Data;
using RenvaRex.Core.ViewModels.CatchStats.Helpers;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.CatchStats
{
    public class CatchFilterItemsViewModel : BaseViewModel,
        IMvxViewModel<CatchFilterItemsViewModel.Parameters, CatchFilterItemsViewModel.Result>
    {
        /// <summary>
        /// Bundle entry that holds the serialized Parameters; it is listed in BundleKeys and
        /// matched in OnSerializedDataRestored.
        /// </summary>
        private const string BundleKey = nameof(CatchFilterItemsViewModel) + "BundleKey";
        private readonly ICatchStatsFilterItemsListViewModelComponent _listViewModelComponent;
        private readonly IDetailsNavigationService _detailsNavigationService;
        protected override IList<string> BundleKeys { get; set; } = new List<string>()
        {
            BundleKey,
        };

        /// <summary>
        /// Static map shared by every instance and passed to all four ExecuteProtected calls here,
        /// so an OperationCanceledException is handled by returning a completed task.
        /// </summary>
        private static Dictionary<Type, Func<Exception, Task>> IgnoreExceptions = new Dictionary<Type, Func<Exception, Task>>
        {
            { typeof(OperationCanceledException), e => Task.CompletedTask }
        };

        //Data
        private Parameters _parameters;
        /// <summary>
        /// A null Tags list gives null &gt; 0, which is false, so tags show only when the list has
        /// at least one entry.
        /// </summary>
        public bool ShowTags => _parameters.Tags?.Count > 0;
        public bool ShowSearch => _parameters.ShowSearch;
        /// <summary>
        /// Falls back to an empty list so that ChangeSelectedTag can enumerate even when no tags
        /// were supplied.
        /// </summary>
        public IReadOnlyList<ISearchTag> Tags => _parameters?.Tags ?? new List<ISearchTag>();

        public FAObservableCollection<IListItem> Items => _listViewModelComponent.Items;
        public IMvxAsyncCommand DoneCommand { get; }
        public IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }
        public IMvxAsyncCommand<IListItem> ShowDetailsCommand { get; }
        public IMvxAsyncCommand<ISearchTag> TagSelectedCommand { get; }
        public IMvxAsyncCommand<string> SearchCommand { get; }
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public CatchFilterItemsViewModel(ICoreServices coreServices,
                                         ICatchStatsFilterItemsListViewModelComponent listViewModelComponent,
                                         IDetailsNavigationService detailsNavigationService)
            : base(coreServices)
        {
            _listViewModelComponent = listViewModelComponent;
            _detailsNavigationService = detailsNavigationService;

            DoneCommand = new FAMvxAsyncCommand(DoneAsync);
            ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(ToogleSelectionAsync);
            ShowDetailsCommand = new FAMvxAsyncCommand<IListItem>(ShowDetailsAsync);
            TagSelectedCommand = new FAMvxAsyncCommand<ISearchTag>(TagSeletedAsync, null, true);
            SearchCommand = new FAMvxAsyncCommand<string>(SearchAsync, null, true);
        }

        /// <summary>
        /// Called with the navigation parameters and again from OnSerializedDataRestored;
        /// AliveToken ties the component's work to this view model's token.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            ViewName = parameter.ListHeader;
            CatchStatsFilterComponentParameters componentParameters = new CatchStatsFilterComponentParameters
            {
                InitialSelection = parameter.SelectedItems,
                ListHeader = parameter.ListHeader,
                Options = parameter.Options,
                ShowDetailsCommand = ShowDetailsCommand,
            };
            _listViewModelComponent.Prepare(componentParameters, AliveToken);
        }
        public override async Task Initialize()
        {
            await base.Initialize();
            await _listViewModelComponent.Initialize();
        }

        /// <summary>
        /// Keeps at most one tag selected: with A selected, choosing B clears A and sets B.
        /// Choosing the already selected tag leaves it selected, because the filter skips it.
        /// </summary>
        private void ChangeSelectedTag(ISearchTag tag)
        {
            foreach (ISearchTag selectedTag in Tags.Where(c => c.Selected && c != tag))
            {
                selectedTag.Selected = false;
            }

            tag.Selected = true;
        }

        /// <summary>
        /// Runs on the thread pool; items that are not ICatchStatsListItem are ignored. A selected
        /// item is removed. Otherwise it is added in multiple-selection mode, or it replaces the
        /// current selection in single mode.
        /// </summary>
        private Task ToogleSelectionAsync(IListItem listItem)
        {
            return Task.Run(() => ExecuteProtected(async () =>
            {
                if (!(listItem is ICatchStatsListItem catchStatsItem))
                {
                    return;
                }

                if (catchStatsItem.IsSelected)
                {
                    await _listViewModelComponent.RemoveSelectionAsync(catchStatsItem);
                }
                else
                {
                    if (_parameters.IsMultipleSelection)
                    {
                        await _listViewModelComponent.AddSelectionAsync(catchStatsItem);
                    }
                    else
                    {
                        await _listViewModelComponent.SetSelectionAsync(catchStatsItem);
                    }
                }
            },
            IgnoreExceptions));
        }

        /// <summary>
        /// The local tag flags are updated before the component applies the tag, so the bound tag
        /// view reflects the choice even if the component call is cancelled.
        /// </summary>
        private Task TagSeletedAsync(ISearchTag tag)
        {
            return Task.Run(() => ExecuteProtected(async () =>
            {
                ChangeSelectedTag(tag);
                await _listViewModelComponent.SelectTagAsync(tag);
            },
            IgnoreExceptions));
        }

        /// <summary>
        /// Overrides the base search and, unlike the other commands, is not wrapped in Task.Run.
        /// </summary>
        public override Task SearchAsync(string searchText)
        {
            return ExecuteProtected(async () =>
            {
                await _listViewModelComponent.SearchAsync(searchText);
            },
            IgnoreExceptions);
        }

        private Task ShowDetailsAsync(IListItem item)
        {
            return Task.Run(() => ExecuteProtected(async () =>
            {
                // Skips items that are not identifiable and catch-stats items marked IsUnknown. An
                // identifiable item that is not a catch-stats item still opens, because the cast
                // gives null and null == true is false.
                if (!(item is IIdentifiableEntityType identifyItem) ||
                    (item as ICatchStatsListItem)?.IsUnknown == true)
                {
                    return;
                }

                await _detailsNavigationService.ShowDetailsAsync(identifyItem, null);
            },
            IgnoreExceptions));
        }

        private async Task DoneAsync()
        {
            // The caller receives the component's current SelectedIds as the navigation result.
            await NavigationService.Close(this, new Result
            {
                SelectedItems = _listViewModelComponent.SelectedIds,
            });
        }
        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The pending close is cancelled only when the view is actually finishing and the
            // source still reports itself in progress.
            if (viewFinishing && CloseCompletionSource.IsInProgress())
            {
                CloseCompletionSource?.TrySetCanceled();
            }
            base.ViewDestroy(viewFinishing);
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // The whole Parameters object is stored as JSON, so a restored screen rebuilds the
            // same options, tags and initial selection.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                // Prepare reassigns _parameters and rebuilds the component parameters from the
                // restored copy.
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
                Prepare(_parameters);
            }
        }
        public class Parameters
        {
            public string ListHeader { get; set; }
            public IReadOnlyList<string> SelectedItems { get; set; }
            public IReadOnlyList<CatchStatsModel> Options { get; set; }
            /// <summary>
            /// Multiple selection and the search box are on unless the caller turns them off.
            /// </summary>
            public bool IsMultipleSelection { get; set; } = true;
            public IReadOnlyList<ISearchTag> Tags { get; set; }
            public bool ShowSearch { get; set; } = true;
        }

        public class Result
        {
            public IReadOnlyList<string> SelectedItems { get; set; }
        }
    }
}
