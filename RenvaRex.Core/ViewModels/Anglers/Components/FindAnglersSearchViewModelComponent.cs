/*
 * Runs the find-anglers search for a view model. Each load looks up matching device contacts when
 * contact permission is granted and a page of app members from the data loader. It then drops any
 * contact whose hashed email matches a returned member and turns both result sets into list rows.
 * The overrides are hooks of the inherited search class, and between them this class keeps the
 * results, the pagination token and the first-page flag. A new delayed search sets that flag,
 * which decides whether section headers are rebuilt and whether contacts are shown at all.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Security;
using RenvaRex.Core.ViewModels.Anglers.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using Microsoft.Maui.ApplicationModel;

namespace RenvaRex.Core.ViewModels.Anglers.Components
{
    public class FindAnglersSearchViewModelComponent : SearchViewModelComponent<FindAnglersViewModel, SearchArgs>, IFindAnglersSearchViewModelComponent
    {
        private IDevicePermissionsService _devicePermissionsService;

        /// <summary>
        /// Device contacts matching the current term; stays null until a load runs with contact
        /// permission, and is trimmed in place after each load.
        /// </summary>
        private IList<DeviceContact> _deviceContactsList;
        public IEnumerable<DeviceContact> DeviceContactsResult => _deviceContactsList;

        private IEnumerable<AnglerSummaryModel> _anglersList;
        public IEnumerable<AnglerSummaryModel> AnglersResult => _anglersList;

        private IListItemBuilder _listItemBuilder;
        private IFindAnglersDataLoader _findAnglersListDataLoader;
        private IBrandableCore _brandableCore;
        private IEmailHash _emailHash;
        protected override int TimerInterval => 900;

        public FindAnglersSearchViewModelComponent(ICoreServices coreServices, IThrottleService throttleService, IFindAnglersDataLoader findAnglersListDataLoader, IListItemBuilder listItemBuilder, IDevicePermissionsService devicePermissionsService, IBrandableCore brandableCore, IEmailHash emailHash)
            : base(coreServices, throttleService)
        {
            _devicePermissionsService = devicePermissionsService;
            _listItemBuilder = listItemBuilder;
            _findAnglersListDataLoader = findAnglersListDataLoader;
            _brandableCore = brandableCore;
            _emailHash = emailHash;
        }

        /// <summary>
        /// More pages exist only while the last member search returned a non-empty token; null or
        /// empty means the last page was loaded.
        /// </summary>
        protected override bool HasReachedEnd() => string.IsNullOrEmpty(_paginationToken);

        public override void SearchDelayed(SearchArgs args, Func<CancellationToken, string, Task> callback, CancellationToken cancellationToken)
        {
            base.SearchDelayed(args, callback, cancellationToken);
            // Set after the base call, so the next load counts as a first page: headers are
            // rebuilt and contacts are listed again.
            _isFirstPage = true;
        }

        protected async override Task LoadData(CancellationToken cancellationToken)
        {
            // Contacts are searched only with read permission; otherwise the list keeps whatever
            // value it already had, which is null on a first search.
            if (await _devicePermissionsService.CheckStatusAsync<Permissions.ContactsRead>() == PermissionStatus.Granted)
            {
                _deviceContactsList = await _findAnglersListDataLoader.SearchInContacts(_args.SearchTerm, cancellationToken);
            }

            (_anglersList, _paginationToken) = await _findAnglersListDataLoader.SearchInRenvaRex(_args.SearchTerm, excludeMembersOf: _viewModel.Group?.Id ?? _viewModel.FAPage?.Id, _paginationToken, PageSize, cancellationToken);

            // The member query excludes members of the view model's group when one is set, else of
            // its page, else nothing; a cancelled load stops here, before contacts are filtered.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            if (_deviceContactsList != null)
            {
                // Each member's Email is compared with the hashes of contact emails, so it must be
                // in that same hashed form. Example: a contact with emails x and y is removed when
                // GetHash(y) equals a member's Email, leaving that person only in the app section.
                foreach (var email in _anglersList.Select(a => a.Email))
                {
                    _deviceContactsList.RemoveAll(a => a.Emails.Select(e => _emailHash.GetHash(e)).Contains(email));
                }
            }
        }

        /// <summary>
        /// True only when both result lists are null or empty; one non-empty list is enough to
        /// build rows.
        /// </summary>
        protected override bool HasNoData() => !(_anglersList?.Any() ?? false) && !(_deviceContactsList?.Any() ?? false);

        protected async override Task PrepareAsync(CancellationToken cancellationToken)
        {
            //Not clear anything yet, because we have an empty list with empty item
            if (_viewModel.SearchItems.Count == 1)
            {
                if (_viewModel.SearchItems.All(i => i is FAListPlaceholderItem))
                {
                    return;
                }
            }

            // Any other content, including rows from an earlier search, is replaced by a single
            // placeholder row.
            await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem>() { new FAListPlaceholderItem() }, cancellationToken);
        }

        protected override IList<IFAItem> BuildListItems()
        {
            var items = new List<IFAItem>();

            // Contacts come first, and only when inviting to a group on a first page, so later
            // pages append only app members.
            if (_viewModel.Mode == FindAnglersMode.InviteToGroup)
            {
                if (_isFirstPage && _deviceContactsList?.Any() == true)
                {
                    BuildContactsResultSection(items, _deviceContactsList);
                }
            }
            if (_anglersList?.Any() == true)
            {
                BuildRenvaRexResultSection(items, _anglersList);
            }

            return items;
        }

        private void BuildRenvaRexResultSection(IList<IFAItem> items, IEnumerable<AnglerSummaryModel> anglersList)
        {
            // A header is added on the first page, or when no existing header title contains the
            // app name, which keeps later pages from repeating it.
            if (_isFirstPage || !_viewModel.SearchItems.Any(f => f is FAListHeaderItem h && h.Title != null && h.Title.Contains(_brandableCore.AppName)))
            {
                items.Add(new FAListHeaderItem
                {
                    Title = string.Format(RenvaRex.Core.Resources.Strings.ResultsForXInY, _args.SearchTerm, _brandableCore.AppName)
                });
            }

            foreach (var item in anglersList)
            {
                items.Add(_listItemBuilder.BuildDataItem(item, _viewModel.Mode, _viewModel.InviteToGroupCommand, _viewModel.FollowCommand, _viewModel.MakePageAdminCommand));
            }
        }

        private void BuildContactsResultSection(IList<IFAItem> items, IEnumerable<DeviceContact> deviceContactsList)
        {
            // Same rule as the members header, matched on the contacts label instead of the app
            // name.
            if (_isFirstPage || !_viewModel.SearchItems.Any(f => f is FAListHeaderItem h && h.Title != null && h.Title.Contains(RenvaRex.Core.Resources.Strings.Contacts)))
            {
                items.Add(new FAListHeaderItem
                {
                    Title = string.Format(RenvaRex.Core.Resources.Strings.ResultsForXInY, _args.SearchTerm, RenvaRex.Core.Resources.Strings.Contacts)
                });
            }

            foreach (var contact in deviceContactsList)
            {
                // Contact rows are bound to the invite-to-app command, while member rows get the
                // group, follow and page-admin commands.
                var dataItem = _listItemBuilder.BuildDataItem(contact, _viewModel.Mode, _viewModel.InviteToAppCommand);
                items.Add(dataItem);
            }
        }
    }
}
