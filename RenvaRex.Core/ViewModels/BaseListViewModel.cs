/*
 * Initialize and pull to refresh both run LoadAsync under protected execution, so a failed load is
 * logged and reported rather than thrown. LoadAsync asks the subclass for models with AliveToken,
 * builds one row per model, remembers which model each row came from, then swaps the whole row
 * list in at once. A row tap looks its model up in that map and hands it to NavigateToDetails.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Services;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels
{
    /// <summary>
    /// A list screen built from read-only models: LoadItemsAsync fetches the models, the item
    /// builder turns each into a row, and tapping a row opens its model's details. With no models
    /// the empty message and its action are shown instead.
    /// </summary>
    public abstract class BaseListViewModel<TListItem, TReadonlyItem> : BaseViewModel
        where TListItem : class
    {
        private readonly IItemBuilder<TListItem, TReadonlyItem> _itemBuilder;
        /// <summary>
        /// Maps each built row back to its model; lookups use TListItem's equality, so two rows
        /// equal to each other keep only the later model.
        /// </summary>
        private readonly Dictionary<TListItem, TReadonlyItem> _originalItems = new Dictionary<TListItem, TReadonlyItem>();
        private bool _showEmptyMessage;

        public FAObservableCollection<TListItem> Items { get; } = new FAObservableCollection<TListItem>();

        public bool ShowEmptyMessage
        {
            get => _showEmptyMessage;
            private set => SetProperty(ref _showEmptyMessage, value);
        }

        /// <summary>
        /// Computed on every read; nothing here raises a change notice when the subclass's text
        /// changes.
        /// </summary>
        public string EmptyMessageTitle => GetEmptyMessageTitle();
        public string EmptyMessage => GetEmptyMessage();
        public string EmptyMessageActionTitle => GetEmptyMessageActionTitle();

        public IMvxAsyncCommand<TListItem> ItemSelectedCommand { get; }
        public IMvxAsyncCommand MessageActionCommand { get; }

        protected BaseListViewModel(ICoreServices coreServices, IItemBuilder<TListItem, TReadonlyItem> itemBuilder)
            : base(coreServices)
        {
            _itemBuilder = itemBuilder;
            ItemSelectedCommand = new FAMvxAsyncCommand<TListItem>(ItemSelectedAsync);
            // Wrapped so a failing MessageAction is handled like load errors; ItemSelectedAsync
            // wraps itself.
            MessageActionCommand = new FAMvxAsyncCommand(() => ExecuteProtected(MessageAction));
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await ExecuteProtected(LoadAsync);
        }

        /// <summary>
        /// The models to list.
        /// </summary>
        protected abstract Task<IEnumerable<TReadonlyItem>> LoadItemsAsync(CancellationToken cancellationToken);

        protected override Task RefreshAsync() => ExecuteProtected(LoadAsync);

        protected abstract Task NavigateToDetails(TReadonlyItem originalItem);
        protected abstract Task MessageAction();
        protected abstract string GetEmptyMessageTitle();
        protected abstract string GetEmptyMessage();
        protected abstract string GetEmptyMessageActionTitle();

        private async Task LoadAsync()
        {
            // A null result counts as no models, so the empty message shows instead of failing.
            var models = (await LoadItemsAsync(AliveToken))?.ToList() ?? new List<TReadonlyItem>();

            // Cleared first so rows from an earlier load no longer map to stale models.
            _originalItems.Clear();
            var items = new List<TListItem>();
            foreach (var model in models)
            {
                var item = _itemBuilder.Build(model);
                _originalItems[item] = model;
                items.Add(item);
            }

            await Items.SwitchToAsync(items, AliveToken);
            // Set after the swap; zero models gives an empty list and true.
            ShowEmptyMessage = items.Count == 0;
        }

        private Task ItemSelectedAsync(TListItem item)
            => ExecuteProtected(async () =>
            {
                // A null row, or one not built by the last load, is ignored.
                if (item != null && _originalItems.TryGetValue(item, out var originalItem))
                {
                    await NavigateToDetails(originalItem);
                }
            });
    }
}
