/*
 * Reads the device's contacts and either asks the angler service which of them are app members or
 * returns the contacts themselves for display. The services are held in protected fields so that
 * derived loaders can reuse them.
 */
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Anglers.Utils
{
    public class ContactsAnglersDataLoader : IContactsAnglersDataLoader
    {
        protected IDeviceContactsService _deviceContactsService;
        protected IAnglersService _anglersService;
        protected ICoreServices _coreServices;
        public ContactsAnglersDataLoader(ICoreServices coreServices, IDeviceContactsService deviceContactsService, IAnglersService anglersService)
        {
            _deviceContactsService = deviceContactsService;
            _anglersService = anglersService;
            _coreServices = coreServices;
        }

        public async Task<IList<ContactAnglerSummaryModel>> GetContactsInRenvaRex(bool includeFollowed, string excludeMembersOf, CancellationToken cancellationToken)
        {
            // When offline, it fails with a network error before any contacts are read.
            if (!_coreServices.Networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
            }

            IList<DeviceContact> deviceContacts = await _deviceContactsService.GetContacts(DeviceContactType.All, null, false).ConfigureAwait(false);

            // All emails come first, then each phone's normalized form; a contact with email a and
            // phones p1, p2 gives a, then p1's and p2's normalized values.
            IEnumerable<string> contactNumbers = deviceContacts.SelectMany(c => c.Emails)
                ?.Concat(deviceContacts.SelectMany(c => c.Phones).Select(p => p.Normalized));

            return await _anglersService.GetAnglersFromContacts(contactNumbers, includeFollowed, excludeMembersOf, cancellationToken);
        }

        public async Task<IEnumerable<DeviceContact>> GetDeviceContacts(IEnumerable<string> emailOrPhoneBlackListList)
        {
            IList<DeviceContact> deviceContacts = await _deviceContactsService.GetContacts(DeviceContactType.All, emailOrPhoneBlackListList, true).ConfigureAwait(false);

            // Contacts with neither an email nor a phone are dropped; the filter is lazy and runs
            // when the result is enumerated.
            return deviceContacts.Where(c => c.Emails.Count > 0 || c.Phones.Count > 0);
        }
    }
}
