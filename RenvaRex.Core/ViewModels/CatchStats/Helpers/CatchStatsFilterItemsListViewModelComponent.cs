/*
 * Keeps a two-part filter list of catch-stats options: a Selected section at the top with the
 * chosen ids in the order they were chosen, then the available options, filtered by search text
 * and gear-category tag and each marked selected or not. Prepare must run first, since it stores
 * the options, header, command and initial selection that every build reads. Initial load, search
 * and tag changes each start a new executor session whose state is rebuilt from the latest search
 * text and tag. Selection changes run on the current session and patch single items in place, all
 * through the observable collection's async methods with the session's token.
 */
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Search;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.CatchStats.Data;
using RenvaRex.Core.ViewModels.TackleGear;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.CatchStats.Helpers
{
    public class CatchStatsFilterItemsListViewModelComponent : ICatchStatsFilterItemsListViewModelComponent
    {
        /// <summary>
        /// Per-session state read by the item filter and by the list builder. ExecutionEnded is
        /// always false, and ExecutionStarted is set only after a session's first action has
        /// finished.
        /// </summary>
        public class ListState : ITurnState, IStateWithGear
        {
            public ISearchTag Tag { get; set; }
            public string[] SearchTerms { get; set; }
            public IEnumerable<CatchStatsModel> CurrenOptions { get; set; }
            public TackleGearCatchStatsModel LastGear { get; set; }
            public bool ExecutionStarted { get; set; }
            public bool ExecutionEnded => false;
        }

        /// <summary>
        /// Exposes the live selection list itself, so readers see adds and removes as they happen.
        /// </summary>
        public IReadOnlyList<string> SelectedIds => _selectedItems;
        public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem>();
        
        private readonly ICatchStatsListItemsBuilder _listBuilder;
        private readonly TurnExecutorManager<ListState> _executorManager;
        
        /// <summary>
        /// Stored by Prepare; every new session is started with this token.
        /// </summary>
        private CancellationToken _masterCancellationToken;

        private IReadOnlyList<CatchStatsModel> _originalOptions;
        private string _listHeader;
        private IMvxCommand<IListItem> _showDetailsCommand;
        /// <summary>
        /// Ids in selection order; the Selected section lists its models in this order.
        /// </summary>
        private List<string> _selectedItems;
        /// <summary>
        /// Kept so that each new session can rebuild its state from the latest search text and tag,
        /// whichever operation started it.
        /// </summary>
        private string _lastSearchTerm;
        private ISearchTag _lastTag;
        
        public CatchStatsFilterItemsListViewModelComponent(
            ICatchStatsListItemsBuilder listItemsBuilder,
            ITurnExecutorFactory turnExecutorFactory)
        {
            _listBuilder = listItemsBuilder;
            _executorManager = turnExecutorFactory.NewExecutorManager<ListState>();
        }

        public void Prepare(CatchStatsFilterComponentParameters parameters, CancellationToken masterCancellationToken)
        {
            _masterCancellationToken = masterCancellationToken;
            _originalOptions = parameters.Options;
            _listHeader = parameters.ListHeader;
            _showDetailsCommand = parameters.ShowDetailsCommand;
            // Copies the initial ids so later changes leave the caller's sequence alone; a null
            // selection becomes an empty one.
            _selectedItems = parameters.InitialSelection?.ToList() ?? new List<string>();
        }

        private void PrepareState(ListState state)
        {
            // Each session works on its own copy of the original options.
            state.CurrenOptions = _originalOptions.ToList();
            // Null or whitespace text gives no terms; otherwise the text is split on runs of
            // whitespace, so "red  pike" gives the two terms "red" and "pike".
            state.SearchTerms = string.IsNullOrWhiteSpace(_lastSearchTerm)
                ? new string[0]
                : Regex.Split(_lastSearchTerm, @"[\s]+");
            state.Tag = _lastTag;
        }

        public Task Initialize()
        {
            return InitializeNewSession(async (state, cancellationToken) =>
            {
                // The Selected section comes first, then the filtered available options, and both
                // are swapped into the collection as one list.
                IEnumerable<IListItem> items
                    = BuildSelectedItems().Union(BuildAvailableItems(state));
                
                await Items.SwitchToAsync(items.ToList(), cancellationToken);
            });
        }

        public Task SearchAsync(string searchTerm)
        {
            _lastSearchTerm = searchTerm;

            return InitializeNewSession(async (state, cancellationToken) =>
            {
                // Holds the rebuild back by 200 ms. Cancellation during the wait makes Task.Delay
                // throw TaskCanceledException, and the check below catches a request that lands
                // just after the wait.
                await Task.Delay(200, cancellationToken);
                
                if (cancellationToken.IsCancellationRequested)
                    return;
                
                // Only the available section is rebuilt; the Selected section stays as it is.
                await RebuildAvailableSection(state, cancellationToken);
            });
        }

        public Task SelectTagAsync(ISearchTag tag)
        {
            _lastTag = tag;

            // The tag is stored before the session starts, because PrepareState copies it into the
            // new state.
            return InitializeNewSession(RebuildAvailableSection);
        }

        public Task RemoveSelectionAsync(ICatchStatsListItem optionItem)
        {
            return OnTurn(async (state, cancellationToken) =>
            {
                // The selection changes first, so the available item is rebuilt unselected. Then
                // its Selected entry is removed, or the whole section goes if the selection is now
                // empty.
                _selectedItems.Remove(optionItem.Id);

                await RefreshItem(optionItem.Id, CatchStatsListPortion.AvailableItems, cancellationToken);
                await RemoveFromSelectedList(optionItem.Id, cancellationToken);
            });
        }

        public Task AddSelectionAsync(ICatchStatsListItem optionItem)
        {
            return OnTurn(async (state, cancellationToken) =>
            {
                // The id is added first, so the available item is rebuilt as selected and
                // InsertToSelectedList can tell from the count whether the section header is
                // needed.
                _selectedItems.Add(optionItem.Id);

                await RefreshItem(optionItem.Id, CatchStatsListPortion.AvailableItems, cancellationToken);
                await InsertToSelectedList(optionItem.Id, cancellationToken);
            });
        }

        public Task SetSelectionAsync(ICatchStatsListItem optionItem)
        {
            return OnTurn(async (state, cancellationToken) =>
            {
                // The old ids are copied because the list is cleared before their available items
                // are rebuilt as unselected.
                var previouslySelected = _selectedItems.ToList();

                _selectedItems.Clear();

                foreach (var id in previouslySelected)
                {
                    await RefreshItem(id, CatchStatsListPortion.AvailableItems, cancellationToken);
                }

                _selectedItems.Add(optionItem.Id);

                await RefreshItem(optionItem.Id, CatchStatsListPortion.AvailableItems, cancellationToken);
                // The whole Selected section is rebuilt rather than patched, since every old entry
                // gives way to the single new one.
                await RebuildSelectedSection(cancellationToken);
            });
        }

        private bool IncludeItem(CatchStatsModel model, ListState state)
        {
            // The gear-category tag filters only gear models; other models, and any other tag,
            // pass this check.
            if (state.Tag is TackleGearCategoryTag gearTag && model is TackleGearCatchStatsModel gearModel)
            {
                if (!gearTag.HasSameCategory(gearModel.Category))
                    return false;
            }

            // The name is checked against all terms with ContainsAll under the current UI culture;
            // with no terms this check is skipped.
            if (state.SearchTerms.Length > 0
                && !model.Name.ContainsAll(state.SearchTerms, CultureInfo.CurrentUICulture))
                return false;

            return true;
        }

        private IEnumerable<IListItem> BuildSelectedItems()
        {
            // An empty selection yields no section at all, not even its header.
            if (_selectedItems.Count == 0)
                yield break;

            yield return BuildSelectedHeader();

            foreach (var model in GetSelectedModels())
            {
                yield return BuildItem(model, CatchStatsListPortion.SelectedItems, isSelected: true);
            }
        }

        private IEnumerable<IListItem> BuildAvailableItems(ListState state)
        {
            // counter advances only for options that passed the filter, so index 0 marks the first
            // option shown.
            int counter = 0;

            var data = state.CurrenOptions
                .Where(c => IncludeItem(c, state))
                .Select(c => new { c, index = counter++ })
                .Select(a => (model: a.c, index: a.index));
            
            foreach (var (model, index) in data)
            {
                // A gear type header replaces the list header. The list header appears only before
                // the first shown option, and only when no type header is built there, so a type
                // header on the first option means the list header never appears.
                var typeHeader = _listBuilder.BuildGearItemHeaderIfNeeded(model, state);

                if (typeHeader != null)
                    yield return typeHeader;
                else if (index == 0)
                    yield return _listBuilder.BuildHeader(_listHeader);

                // A selected option also stays in this section, marked as selected.
                yield return BuildItem(model, CatchStatsListPortion.AvailableItems, isSelected: _selectedItems.Contains(model.Id));
            }
        }

        private async Task RefreshItem(string newId, CatchStatsListPortion portion, CancellationToken cancellationToken)
        {
            await ReplaceItem(newId, newId, portion, cancellationToken);
        }

        private async Task ReplaceItem(string oldId, string newId, CatchStatsListPortion portion, CancellationToken cancellationToken)
        {
            // BuildItem gives null for an id missing from the original options, and then nothing
            // is replaced.
            var newItem = BuildItem(newId, portion);

            if (newItem == null)
                return;
            
            // Matching on both id and portion leaves the same option's entry in the other section
            // untouched.
            await Items.ReplaceFirstAsync(i => i is ICatchStatsListItem item && item.Id == oldId && item.PartOf == portion, newItem, cancellationToken);
        }

        private async Task RemoveFromSelectedList(string id, CancellationToken cancellationToken)
        {
            // When the last selection has gone, the header and any remaining Selected entries are
            // removed together. Otherwise the first item with that id is removed, which is its
            // Selected entry only because that section sits at the top.
            if (_selectedItems.Count == 0)
            {
                await Items.RemoveItemsAsync(IsOnSelectedList, cancellationToken);
            }
            else
            {
                await Items.RemoveFirstAsync(c => (c as ICatchStatsListItem)?.Id == id, cancellationToken);
            }
        }

        private async Task InsertToSelectedList(string id, CancellationToken cancellationToken)
        {
            var item = BuildItem(id, CatchStatsListPortion.SelectedItems);

            // A count of 1 means this is the first selection, so the section header goes in at the
            // top together with the item.
            if (_selectedItems.Count == 1)
            {
                var items = new List<IListItem>
                {
                    BuildSelectedHeader(),
                    item
                };

                await Items.InsertTopAsync(items, cancellationToken);
            }
            else
            {
                // Later selections go after the last Selected-section item, which keeps selection
                // order.
                await Items.InsertAfterLastAsync(IsOnSelectedList, new List<IListItem> { item }, cancellationToken);
            }
        }

        private async Task RebuildSelectedSection(CancellationToken cancellationToken)
        {
            var items = BuildSelectedItems().ToList();

            // The predicate marks the Selected-section items by their PartOf value.
            await Items.InsertTopAsync(items, cancellationToken, i => (i as ICatchStatsPortionListItem)?.PartOf == CatchStatsListPortion.SelectedItems);
        }

        private async Task RebuildAvailableSection(ListState listState, CancellationToken cancellationToken)
        {
            var items = BuildAvailableItems(listState).ToList();

            // The predicate marks the available-section items by their PartOf value.
            await Items.AddRangeAsync(items, cancellationToken, i => (i as ICatchStatsPortionListItem)?.PartOf == CatchStatsListPortion.AvailableItems);
        }

        private IEnumerable<CatchStatsModel> GetSelectedModels()
        {
            // Ids with no matching original option are dropped; the remaining models keep
            // selection order.
            return _selectedItems
                .Select(id => new
                {
                    id,
                    model = _originalOptions.FirstOrDefault(c => c.Id == id)
                })
                .Where(a => a.model != null)
                .Select(a => a.model);
        }

        private ICatchStatsListItem BuildItem(
            CatchStatsModel model,
            CatchStatsListPortion listPortion,
            bool isSelected)
        {
            var item = _listBuilder.BuildListItem(model);
            item.PartOf = listPortion;
            item.IsSelected = isSelected;
            item.IsSelectionEnabled = true;
            // Unknown models get no details command.
            item.ShowDetailsCommand = model.IsUnknown ? null : _showDetailsCommand;
            return item;
        }

        private ICatchStatsListItem BuildItem(string id, CatchStatsListPortion listPortion)
        {
            // isSelected comes from the current selection, so callers update _selectedItems before
            // rebuilding an item.
            var model = _originalOptions.FirstOrDefault(c => c.Id == id);

            if (model == null)
                return null;
            
            return BuildItem(model, listPortion, isSelected: _selectedItems.Contains(id));
        }

        private IListItem BuildSelectedHeader()
        {
            // Tagged with the Selected portion, so IsOnSelectedList and the section removal treat
            // the header as part of that section.
            return new CatchStatsHeaderListItem
            {
                Name = Resources.Strings.Selected.ToUpper(),
                PartOf = CatchStatsListPortion.SelectedItems
            };
        }

        private bool IsOnSelectedList(IListItem item)
        {
            return (item as ICatchStatsPortionListItem)?.PartOf == CatchStatsListPortion.SelectedItems;
        }

        private Task OnTurn(Func<ListState, CancellationToken, Task> action)
        {
            // Runs the action through Task.Run on the current session, with that session's state
            // and token.
            return _executorManager.Current.ExecuteAsync((state, c) => Task.Run(async () =>
            {
                await action(state, c);
            }));
        }

        private Task InitializeNewSession(Func<ListState, CancellationToken, Task> action)
        {
            // Starts a new session tied to the master token. State is reset from the latest search
            // and tag before the action, and ExecutionStarted is set only if the action finishes
            // without throwing.
            return _executorManager
                .NewSession(_masterCancellationToken)
                .Initialize((state, c) => Task.Run(async () =>
                {
                    PrepareState(state);

                    await action(state, c);

                    state.ExecutionStarted = true;
                }));
        }
    }
}
