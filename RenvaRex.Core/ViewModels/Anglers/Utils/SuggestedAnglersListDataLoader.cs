/*
 * Fetches a fixed number of recommended anglers from the angler service. When contact-read
 * permission is granted, it adds the device's contact emails and normalized phones to the request.
 * It extends the contacts loader for its inherited services.
 */
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using Microsoft.Maui.ApplicationModel;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Anglers.Utils
{
    public class SuggestedAnglersListDataLoader : ContactsAnglersDataLoader, ISuggestedAnglersListDataLoader
    {
        private IDevicePermissionsService _devicePermissionsService;

        public const string CACHE_KEY = "RecommendedAnglers";
        /// <summary>
        /// Number of recommendations requested from the service on each call.
        /// </summary>
        public const int RECOMMENDED_ANGLERS_COUNT = 15;

        public SuggestedAnglersListDataLoader(ICoreServices coreServices, IAnglersService anglersService, IDeviceContactsService deviceContactsService, IDevicePermissionsService devicePermissionsService)
            : base(coreServices, deviceContactsService, anglersService)
        {
            _devicePermissionsService = devicePermissionsService;
        }

        public async Task<IEnumerable<FeedItemEntity>> GetRenvaRexRecommendedAnglers(CancellationToken cancellationToken)
        {
            if (!_coreServices.Networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
            }

            PermissionStatus status = await _devicePermissionsService.CheckStatusAsync<Permissions.ContactsRead>();
            // Stays null without permission, so recommendations are still requested, just without
            // any contact data.
            IEnumerable<string> contactNumbers = null;
            if (status == PermissionStatus.Granted)
            {
                IList<DeviceContact> deviceContacts = await _deviceContactsService.GetContacts(DeviceContactType.All, null, false).ConfigureAwait(false);

                // Same order as the base loader: all emails, then all normalized phones.
                contactNumbers = deviceContacts.SelectMany(c => c.Emails)
                    ?.Concat(deviceContacts.SelectMany(c => c.Phones).Select(p => p.Normalized));
            }

            return await _anglersService.GetRecommendedAnglers(RECOMMENDED_ANGLERS_COUNT, contactNumbers, cancellationToken);
        }
    }
}
