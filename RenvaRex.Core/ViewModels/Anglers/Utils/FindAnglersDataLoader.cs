/*
 * Searches for anglers in two places: app members through the angler service, page by page with a
 * pagination token, and the device's contacts by a local text match. Both searches throw
 * TaskCanceledException when the token is already cancelled. Only the member search requires a
 * network connection.
 */
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Anglers.Utils
{
    public class FindAnglersDataLoader : IFindAnglersDataLoader
    {
        private IAnglersService _anglersService;
        private ICoreServices _coreServices;
        private IDeviceContactsService _deviceContactsService;

        public FindAnglersDataLoader(ICoreServices coreServices, IAnglersService anglersService, IDeviceContactsService deviceContactsService)
        {
            _coreServices = coreServices;
            _anglersService = anglersService;
            _deviceContactsService = deviceContactsService;
        }

        public async Task<(IEnumerable<AnglerSummaryModel> Angler, string PaginationToken)> SearchInRenvaRex(string searchTerm, string excludeMembersOf, string searchPaginationToken, int numberOfItems, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                throw new TaskCanceledException();
            }

            if (!_coreServices.Networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
            }

            (var result, string paginationToken) = await _anglersService.SearchAnglers(searchTerm, excludeMembersOf, numberOfItems, searchPaginationToken, cancellationToken);
            // The token from the service is returned unchanged so the caller can request the next
            // page with it.
            return (result, paginationToken);
        }

        public async Task<IList<DeviceContact>> SearchInContacts(string searchTerm, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                throw new TaskCanceledException();
            }

            IList<DeviceContact> deviceContacts = await _deviceContactsService.GetContacts(DeviceContactType.All, null, true).ConfigureAwait(false);
            // A contact matches when it has an email or phone and the term appears, ignoring case,
            // in its full name or its first email, first phone's digits or first phone's number.
            // Later emails and phones are not checked, and an empty list gives a null comparison,
            // which is false. Example: term 555 matches a first phone with digits 15551234, but
            // not the same number stored as a second phone.
            return deviceContacts.Where(c => 
                (c.Emails.Count > 0 || c.Phones.Count > 0)
                    && (c.FullName.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0
                    || c.Emails.FirstOrDefault()?.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0
                    || c.Phones.FirstOrDefault()?.OnlyDigits?.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0
                    || c.Phones.FirstOrDefault()?.Number?.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0))
                    .ToList();
        }
    }
}
