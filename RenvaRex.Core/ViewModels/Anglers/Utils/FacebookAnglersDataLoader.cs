/*
 * Fetches the anglers among the user's Facebook friends through the anglers service, passing the
 * cached Facebook access token. It throws NoNetworkConnectionException at once when offline, and
 * turns a Failed response status into a plain Exception carrying the response's error message.
 * Callers therefore get either the result list or an exception.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Facebook;
using RenvaRex.Core.Utilities;
using System;

namespace RenvaRex.Core.ViewModels.Anglers.Utils
{
    public class FacebookAnglersDataLoader : ContactsAnglersDataLoader, IFacebookAnglersDataLoader
    {
        public IFacebookService FacebookLogin { get; }

        public FacebookAnglersDataLoader(
            ICoreServices coreServices,
            IDeviceContactsService deviceContactsService,
            IAnglersService anglersService,
            IFacebookService facebookLogin
            ) : base(coreServices, deviceContactsService, anglersService)
        {
            FacebookLogin = facebookLogin;
        }

        public async Task<IList<AnglerSummaryModel>> GetFacebookFriendsInRenvaRex(
            bool excludeFollowings,
            string excludeMembersOf,
            CancellationToken cancellationToken)
        {
            if (!_coreServices.Networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
            }

            // The token argument is null when no access token is cached, and the request is still
            // sent.
            var response = await _anglersService.GetAnglersFromFacebook(
                FacebookLogin.AccessToken?.Token,
                excludeFollowings,
                excludeMembersOf,
                cancellationToken
                );
            if (response.Status == ResponseStatus.Failed)
            {
                throw new Exception(response.ErrorMessage);
            }

            // Any status other than Failed returns Result as it came.
            return response.Result;
        }
    }
}
