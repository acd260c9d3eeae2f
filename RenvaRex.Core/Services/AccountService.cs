/*
 * Each method builds a URL under the angler API base address and hands it to IRestApiService with
 * no extra headers. The GET calls return the parsed body, and the POST calls drop it. Every failed
 * status reaches the caller as ApiServiceException rather than as a false or empty result. The
 * three verification calls pass true, so they carry the stored access token.
 */
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.SignUp;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// REST calls of sign-up, forgotten password and account verification, under api/account.
    /// The sign-up and forgotten-password calls are sent without a token, since nobody is signed
    /// in yet.
    /// </summary>
    public class AccountService : BaseRestApiService, IAccountService
    {
        public AccountService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
            : base(networking, restApiService, jsonService) { }

        public async Task<bool> IsUsernameAvailableAsync(string username, CancellationToken cancellationToken)
        {
            // UrlEncode escapes characters such as &, + or spaces, so a name like a&b reaches the
            // server as one query value instead of splitting the query.
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/username-availability?username={WebUtility.UrlEncode(username)}";
            // The body is read as bool, and an empty answer body reads as default(bool), which is
            // false.
            var (isAvailable, _) = await _restApiService.Get<bool>(url, null, false, cancellationToken);

            return isAvailable;
        }

        public async Task<bool> IsEmailAvailableAsync(string email, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/email-availability?email={WebUtility.UrlEncode(email)}";
            var (isAvailable, _) = await _restApiService.Get<bool>(url, null, false, cancellationToken);

            return isAvailable;
        }

        public async Task RegisterAsync(RegistrationModel registration, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/register";
            // The answer is read as object and discarded, so the caller learns of a refused
            // registration only through the thrown ApiServiceException.
            await _restApiService.Post<object, RegistrationModel>(url, registration, null, false, cancellationToken);
        }

        public async Task ForgotPasswordAsync(string email, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/forgot-password";
            // IJsonService serializes the anonymous object into a JSON body with a single Email
            // field.
            await _restApiService.Post<object, object>(url, new { Email = email }, null, false, cancellationToken);
        }

        public async Task SendEmailVerificationAsync(string email, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/verification/email";
            // Passing true makes the request wait for any token refresh in progress and attach the
            // stored token, unlike the sign-up calls above.
            await _restApiService.Post<object, object>(url, new { Email = email }, null, true, cancellationToken);
        }

        public async Task SendPhoneVerificationAsync(string phoneNumber, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/verification/phone";
            await _restApiService.Post<object, object>(url, new { PhoneNumber = phoneNumber }, null, true, cancellationToken);
        }

        public async Task ConfirmPhoneVerificationAsync(string phoneNumber, string code, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/verification/phone/confirm";
            // The code is sent together with the number it was sent to, both in one JSON body.
            await _restApiService.Post<object, object>(url, new { PhoneNumber = phoneNumber, Code = code }, null, true, cancellationToken);
        }
    }
}
