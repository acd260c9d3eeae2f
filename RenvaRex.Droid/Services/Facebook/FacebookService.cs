/*
 * Turns the callbacks of the Android Facebook login library into awaitable tasks for the shared
 * service interface. The constructor registers this object with the login manager through its own
 * callback manager. Login outcomes then arrive in OnSuccess, OnCancel or OnError and complete the
 * task source made by the latest login call. A successful token check is remembered through a
 * timestamp for five minutes, so repeated checks in that window skip validation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Runtime;
using RenvaRex.Core;
using RenvaRex.Core.Configurations;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Facebook;
using MvvmCross.Platforms.Android;
using Newtonsoft.Json;
using Org.Json;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace RenvaRex.Droid.Services.Facebook
{
    public class FacebookService : Java.Lang.Object, IFacebookService, Xamarin.Facebook.IFacebookCallback, GraphRequest.IGraphJSONArrayCallback
    {
        const string CachedTokenKey = "FbCachedTokenKey";
        /// <summary>
        /// Replaced on every login call, and the callbacks complete whichever source is current. A
        /// caller from an earlier, unfinished login keeps a task that these callbacks no longer
        /// reach.
        /// </summary>
        TaskCompletionSource<IFacebookLoginResult> tcsLoginResult;
        TaskCompletionSource<Dictionary<string, string>[]> tcsMyFriendsRequest;

        DateTime? _accessTokenTimeStamp = null;

        public IMvxAndroidCurrentTopActivity AndroidCurrentTopActivity { get; }

        public ICallbackManager CallbackManager { get; }

        /// <summary>
        /// Each read builds a new wrapper around the library's current token, so it reflects the
        /// latest token rather than one captured earlier.
        /// </summary>
        public IFacebookAccessToken AccessToken => new FacebookAccessToken(global::Xamarin.Facebook.AccessToken.CurrentAccessToken, JsonService, Networking);

        public IJsonService JsonService { get; }

        public INetworking Networking { get; }

        public FacebookService(IMvxAndroidCurrentTopActivity androidCurrentTopActivity, IJsonService jsonService, INetworking networking)
        {
            JsonService = jsonService;
            Networking = networking;

            AndroidCurrentTopActivity = androidCurrentTopActivity;

            CallbackManager = Xamarin.Facebook.CallbackManagerFactory.Create();
            LoginManager.Instance.RegisterCallback(CallbackManager, this);
        }

        public Task<IFacebookLoginResult> LogInWithReadPermissionsAsync(IList<string> permissions)
        {
            tcsLoginResult = new TaskCompletionSource<IFacebookLoginResult>();

            // Logging out first clears any existing session before permissions are requested
            // again.
            LoginManager.Instance.LogOut();
            LoginManager.Instance.LogInWithReadPermissions(AndroidCurrentTopActivity?.Activity, permissions);

            return tcsLoginResult.Task;
        }

        /// <summary>
        /// Returns true when the current token validates for the invite-friends permissions. It
        /// then keeps returning true for 300 seconds without validating again.
        /// </summary>
        public async Task<bool> HasCachedTokenAsync()
        {
            var hasCachedToken = false;

            if (!_accessTokenTimeStamp.HasValue && await AccessToken?.IsValidAsync(RenvaRexConfiguration.FacebookInviteFriendsPermissions))
            {
                _accessTokenTimeStamp = DateTime.UtcNow;

                hasCachedToken = true;
            }
            else if (_accessTokenTimeStamp.HasValue) // use a cache time
            {
                // Example: a stamp set 299 s ago still counts as cached, one set 301 s ago does
                // not. After the window the stamp is cleared and the token is checked again.
                if (((DateTime.UtcNow - _accessTokenTimeStamp.Value).TotalSeconds <= 300))
                    hasCachedToken = true;
                else
                {
                    _accessTokenTimeStamp = null;
                    // The recursion goes at most one level deep. With the stamp cleared, the call
                    // either stamps a valid token and returns true, or returns false.
                    return await HasCachedTokenAsync();
                }
            }

            return hasCachedToken;
        }

        public void OnCancel()
        {
            tcsLoginResult?.TrySetCanceled();
        }

        public void OnError(FacebookException exception)
        {
            // An error fails the pending login task and, if one exists, the friends request as
            // well.
            tcsLoginResult.TrySetException(exception);
            tcsMyFriendsRequest?.TrySetException(exception);
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // The library passes a generic Java object, so it is cast before being copied into the
            // shared result struct.
            var loginResult = result.JavaCast<LoginResult>();

            var facebookLoginResult = new FacebookLoginResult(loginResult);

            tcsLoginResult.TrySetResult(facebookLoginResult);
        }

        void GraphRequest.IGraphJSONArrayCallback.OnCompleted(JSONArray p0, GraphResponse p1)
        {
            // The JSON array is written out as text and read back as one string dictionary per
            // element, which completes the friends request.
            var sJson = p0.ToString();
            var response = JsonService.DeserializeObject<Dictionary<string, string>[]>(sJson);
            tcsMyFriendsRequest.TrySetResult(response);
        }

        public void Logout()
        {
            try
            {
                // Exceptions from logging out are swallowed, so callers can call this in any
                // state.
                LoginManager.Instance.LogOut();
            }
            catch { }
        }
    }
}
