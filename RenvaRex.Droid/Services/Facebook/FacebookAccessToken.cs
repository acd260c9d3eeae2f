/*
 * Checks whether the Facebook SDK's current access token can be used for a set of permissions,
 * first on the device and then by asking the Graph API. IsValidAsync runs the local checks and
 * then calls CurrentPermissionsAsync. That method starts a Graph request with this object as its
 * callback and returns the task of the stored completion source. The SDK then calls OnCompleted,
 * which completes that task with the parsed "data" array or fails it with a FacebookException.
 * IsGranted finally matches each requested permission against the returned entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Facebook;
using Newtonsoft.Json;

namespace RenvaRex.Droid.Services.Facebook
{
    using Xamarin.Facebook;

    /// <summary>
    /// Reads the SDK's current token on every access; the constructor argument only supplies
    /// DeclinedPermissions.
    /// </summary>
    public class FacebookAccessToken : Java.Lang.Object, IFacebookAccessToken, GraphRequest.ICallback
    {
        /// <summary>
        /// The response to this path carries a "data" array of objects with "permission" and
        /// "status" keys, which OnCompleted and IsGranted read.
        /// </summary>
        const string MyPermissionsPath = "/me/permissions";
        /// <summary>
        /// CurrentPermissionsAsync creates this before the request starts, and OnCompleted
        /// completes it.
        /// </summary>
        private TaskCompletionSource<Dictionary<string, string>[]> tcs;
        private INetworking _networking;

        /// <summary>
        /// A missing token counts the same as an expired one.
        /// </summary>
        public bool IsExpired { get { return global::Xamarin.Facebook.AccessToken.CurrentAccessToken == null || global::Xamarin.Facebook.AccessToken.CurrentAccessToken.IsExpired; } }

        /// <summary>
        /// Null when the SDK holds no token.
        /// </summary>
        public string Token { get { return Xamarin.Facebook.AccessToken.CurrentAccessToken?.Token; } }

        public IList<string> DeclinedPermissions { get; }

        public IJsonService JsonService { get; }

        public FacebookAccessToken(global::Xamarin.Facebook.AccessToken accessToken, IJsonService jsonService, INetworking networking)
        {
            JsonService = jsonService;
            _networking = networking;
            // Unlike IsExpired and Token, this is a snapshot taken at construction, and it is null
            // when the argument or its list is null.
            DeclinedPermissions = accessToken?.DeclinedPermissions?.ToList();
        }

        public async Task<bool> IsValidAsync(IList<string> permissions)
        {
            // Local checks come first so that a missing, expired or under-scoped token never costs
            // a network request.
            if (global::Xamarin.Facebook.AccessToken.CurrentAccessToken == null ||
                global::Xamarin.Facebook.AccessToken.CurrentAccessToken.IsExpired ||
                IsMissingPermissions(global::Xamarin.Facebook.AccessToken.CurrentAccessToken, permissions))
                return false;

            try
            {
                // Asks the server, because permissions can be revoked after the token was issued.
                var currentPermissions = await CurrentPermissionsAsync().ConfigureAwait(false);

                // All returns true for an empty list, so an empty request passes once the server
                // call succeeds.
                return permissions.All(
                    requestedPermission => IsGranted(requestedPermission, currentPermissions)
                );
            }
            catch (FacebookException)
            {
                // Only FacebookException becomes false; any other exception reaches the caller.
                return false;
            }
        }

        private bool IsGranted(string requestedPermission, Dictionary<string, string>[] currentPermissions)
        {
            // An entry such as permission "email" with status "declined" does not count, and the
            // dictionary indexer throws if an entry lacks either key.
            return currentPermissions.Any(
                grantedPermission => grantedPermission["permission"] == requestedPermission && grantedPermission["status"] == "granted"
            );
        }

        private bool IsMissingPermissions(global::Xamarin.Facebook.AccessToken accessToken, IList<string> permissions)
        {
            // Example: requesting [email, user_friends] with token permissions [email] leaves
            // user_friends, so this returns true.
            return permissions.Except(accessToken.Permissions).Any();
        }

        private Task<Dictionary<string, string>[]> CurrentPermissionsAsync()
        {
            // The check comes before tcs is replaced, so the exception is thrown synchronously and
            // no request is sent.
            if (!_networking.IsInternetConnected)
                throw new NoNetworkConnectionException(Strings.Common_NoNetwork);

            // Replaced on each call, so overlapping calls on the same instance would complete only
            // the latest task.
            tcs = new TaskCompletionSource<Dictionary<string, string>[]>();

            // Passing this object makes the SDK call OnCompleted with the response.
            GraphRequest.NewGraphPathRequest(global::Xamarin.Facebook.AccessToken.CurrentAccessToken, MyPermissionsPath, this)
                .ExecuteAsync();

            return tcs.Task;
        }

        public void OnCompleted(GraphResponse response)
        {
            // The Graph error code becomes the exception message, and IsValidAsync turns this into
            // false.
            if (response.Error != null)
                tcs.SetException(new FacebookException(response.Error.ErrorCode.ToString()));
            else
            {
                // Only the "data" array is deserialized, and each element becomes one string-keyed
                // dictionary.
                var sJson = response.JSONObject.GetJSONArray("data").ToString();
                tcs.SetResult(
                    JsonService.DeserializeObject<Dictionary<string, string>[]>(sJson)
                );
            }
        }
    }
}
