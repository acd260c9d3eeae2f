/*
 * Gives paged group lists a shared base. Each subclass supplies GetGroups and the empty-state
 * texts and action. Loaded groups are kept in _groups next to their cards in Items, and the two
 * are matched by group Id. A reload clears both lists and the pagination token, then loads the
 * first page. RequestMoreDataCommand loads later pages while the token is not empty and no load is
 * running. AddToItems, DeleteFromItems and Update let subclasses keep the list in step with
 * changes made elsewhere. Tapping a card opens the group details for the matching group from
 * _groups.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Groups
{
    /// <summary>
    /// Base of the paged group lists. Subclasses say where the groups come from and what the empty
    /// state says; tapping a card opens the group.
    /// </summary>
    public abstract class GroupsListViewModel : BaseViewModel
    {
        protected readonly IGroupsListDataLoader _groupsListDataLoader;
        protected readonly IGroupListItemBuilder _groupListItemBuilder;
        protected readonly IGroupBusinessRulesService _groupBusinessRulesService;
        protected readonly IMembershipLevelService _membershipLevelService;
        /// <summary>
        /// Null before the first load and after the last page. ReachedDataEnd reads it directly, so
        /// subclasses changing it must raise ReachedDataEnd.
        /// </summary>
        protected string _paginationToken;

        /// <summary>
        /// The full group objects behind the cards, needed when a card is tapped or updated.
        /// </summary>
        private readonly List<IReadonlyGroup> _groups = new List<IReadonlyGroup>();
        private bool _isLoading;
        private bool _showMessage;
        private string _message;

        public FAObservableCollection<GroupListItem> Items { get; } = new FAObservableCollection<GroupListItem>();

        public bool IsLoading
        {
            get => _isLoading;
            private set => SetProperty(ref _isLoading, value);
        }

        public bool ShowMessage
        {
            get => _showMessage;
            private set => SetProperty(ref _showMessage, value);
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public string MessageTitle => GetEmptyMessageTitle();
        public string MessageText => GetEmptyMessage();
        public string MessageActionTitle => GetEmptyMessageActionTitle();
        /// <summary>
        /// The action button shows only when the subclass gives a non-empty action title.
        /// </summary>
        public bool ShowMessageAction => !string.IsNullOrEmpty(MessageActionTitle);

        public bool ReachedDataEnd => string.IsNullOrEmpty(_paginationToken);

        public IMvxAsyncCommand<GroupListItem> ItemSelectedCommand { get; }
        public IMvxAsyncCommand RequestMoreDataCommand { get; }
        public IMvxAsyncCommand MessageActionCommand { get; }

        protected GroupsListViewModel(
            ICoreServices coreServices,
            IGroupsListDataLoader groupsListDataLoader,
            IGroupListItemBuilder groupListItemBuilder,
            IGroupBusinessRulesService groupBusinessRulesService,
            IMembershipLevelService membershipLevelService)
            : base(coreServices)
        {
            _groupsListDataLoader = groupsListDataLoader;
            _groupListItemBuilder = groupListItemBuilder;
            _groupBusinessRulesService = groupBusinessRulesService;
            _membershipLevelService = membershipLevelService;

            ItemSelectedCommand = new FAMvxAsyncCommand<GroupListItem>(ItemSelected);
            // The load callbacks are wrapped in ExecuteProtected, so their failures are handled
            // there rather than thrown to the view.
            RequestMoreDataCommand = new FAMvxAsyncCommand(() => ExecuteProtected(LoadNextPageAsync));
            MessageActionCommand = new FAMvxAsyncCommand(() => ExecuteProtected(MessageAction));
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await ExecuteProtected(ReloadGroupsAsync);
        }

        protected abstract Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetGroups(string paginationToken, CancellationToken cancellationToken);
        protected abstract string GetEmptyMessageTitle();
        protected abstract string GetEmptyMessage();
        protected abstract string GetEmptyMessageActionTitle();
        protected abstract Task MessageAction();

        /// <summary>
        /// A new group goes to the top of the list.
        /// </summary>
        protected async Task AddToItems(IReadonlyGroup group)
        {
            // A group that is already listed is updated in place instead of appearing twice.
            if (_groups.Any(g => g.Id == group.Id))
            {
                Update(group);
                return;
            }

            _groups.Insert(0, group);
            await Items.InsertTopAsync(_groupListItemBuilder.Build(group), AliveToken);
            ShowMessage = false;
        }

        protected async Task DeleteFromItems(IReadonlyGroup group)
        {
            _groups.RemoveAll(g => g.Id == group.Id);
            await Items.RemoveItemsAsync(i => i.Id == group.Id, AliveToken);
            // The empty state comes back when the last card is removed.
            ShowMessage = Items.Count == 0;
        }

        protected void Update(IReadonlyGroup group)
        {
            var index = _groups.FindIndex(g => g.Id == group.Id);
            var item = Items.FirstOrDefault(i => i.Id == group.Id);
            // Does nothing unless the group is in both _groups and Items.
            if (index < 0 || item == null)
            {
                return;
            }

            _groups[index] = group;
            // The existing card is changed in place, so its position in the list stays the same.
            _groupListItemBuilder.Update(item, group);
        }

        protected override Task RefreshAsync() => ExecuteProtected(ReloadGroupsAsync);

        private async Task ReloadGroupsAsync()
        {
            _paginationToken = null;
            _groups.Clear();
            // Both lists are emptied before the first page loads, so the pages after it are
            // appended to a clean list.
            await Items.ClearAsync(AliveToken);
            await LoadPageAsync();
        }

        private async Task LoadNextPageAsync()
        {
            // Before any load the token is null, so this guard would refuse. The first page
            // therefore comes only through ReloadGroupsAsync, which calls LoadPageAsync directly.
            // IsLoading keeps two page loads from running at the same time.
            if (IsLoading || ReachedDataEnd)
            {
                return;
            }

            await LoadPageAsync();
        }

        private async Task LoadPageAsync()
        {
            try
            {
                IsLoading = true;
                var (groups, paginationToken) = await GetGroups(_paginationToken, AliveToken);
                // The token is stored before the cards are added; a null or empty token ends
                // paging.
                _paginationToken = paginationToken;
                groups ??= new List<IReadonlyGroup>();

                _groups.AddRange(groups);
                await Items.AddRangeAsync(groups.Select(_groupListItemBuilder.Build).ToList(), AliveToken);
                // Counts every card loaded so far, so an empty later page does not bring back the
                // empty state.
                ShowMessage = Items.Count == 0;
                // ReachedDataEnd is computed from the token and raises no change by itself.
                await RaisePropertyChanged(nameof(ReachedDataEnd));
            }
            finally
            {
                // Cleared even when loading throws, so later page requests are not blocked.
                IsLoading = false;
            }
        }

        private Task ItemSelected(GroupListItem item)
            => ExecuteProtected(async () =>
            {
                // A null item or a card with no matching group does nothing.
                var group = _groups.FirstOrDefault(g => g.Id == item?.Id);
                if (group == null)
                {
                    return;
                }

                await NavigationService.Navigate<GroupDetailsViewModel, GroupDetailsViewModel.Parameters>(new GroupDetailsViewModel.Parameters
                {
                    Group = group
                });
            });
    }
}
