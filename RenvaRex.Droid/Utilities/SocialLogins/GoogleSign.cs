/*
 * Runs Google sign-in from an Android activity. The constructor builds a client that asks for an
 * ID token and the user's email. SignIn launches the sign-in screen for a result tagged with
 * RC_SIGN_IN. The activity must then pass the returned intent to HandleSignInResult, which calls
 * the Callback's Success or Failed action.
 */
using Android.App;
using Android.Content;

using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common.Apis;

namespace RenvaRex.Droid.Utilities.SocialLogins
{
    public class GoogleSignInCallback
    {
        public System.Action<GoogleSignInResult> Success { get; set; }
        public System.Action<GoogleSignInResult> Failed { get; set; }
    }

    public class GoogleSign
    {
        /// <summary>
        /// Request code the activity should match in its result handler before calling
        /// HandleSignInResult.
        /// </summary>
        public const int RC_SIGN_IN = 9001;

        Activity _context;
        GoogleSignInClient _googleSignInClient;

        public GoogleSignInCallback Callback { get; set; }

        public GoogleSign(Activity context)
        {
            _context = context;

            // Asks for an ID token for the given client ID and for the email address, in addition
            // to the default sign-in data.
            GoogleSignInOptions gso = new GoogleSignInOptions.Builder(GoogleSignInOptions.DefaultSignIn)
                                                             .RequestIdToken("YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com")
                                                             .RequestEmail()
                                                             .Build();

            _googleSignInClient = GoogleSignIn.GetClient(context, gso);
        }

        public void SignIn()
        {
            var signInIntent = _googleSignInClient.SignInIntent;
            _context.StartActivityForResult(signInIntent, RC_SIGN_IN);
        }

        public void HandleSignInResult(Intent intent)
        {
            GoogleSignInResult result = global::Android.Gms.Auth.Api.Auth.GoogleSignInApi.GetSignInResultFromIntent(intent);

            if (result.IsSuccess)
            {
                Callback?.Success.Invoke(result);   
            }
            else
            {
                Callback?.Failed.Invoke(result);   
            }
        }
    }
}
