/*
 * Every URL is built from the inherited BASE_ADDRESS_ANGLERAPI and sent through _restApiService.
 * Profile, image and password calls let any service exception reach the caller. The three brand
 * edits catch ApiServiceException and report it as false instead. GetBrandsAsync reads one
 * response holding three lists and flattens them into a single numbered list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// REST calls for the signed-in user's profile, images and password under api/account, and for
    /// the brands of a user under api/users/{id}/brands (the same routes pages use for theirs).
    /// </summary>
    public class UserService : BaseRestApiService, IUserService
    {
        /// <summary>
        /// All state lives in the base class; this constructor only passes the dependencies on.
        /// </summary>
        public UserService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
            : base(networking, restApiService, jsonService) { }

        public async Task<UserProfileModel> GetProfile(CancellationToken cancellationToken)
        {
            // GET here and POST in PostUserProfile share this route.
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/profile";
            // The second item of the tuple is dropped; a null body is returned as null.
            var (profile, _) = await _restApiService.Get<UserProfileModel>(url, null, true, cancellationToken);

            return profile;
        }

        public async Task PostUserProfile(UserProfileModel userProfile, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/profile";
            // The response is typed as object and ignored.
            await _restApiService.Post<object, UserProfileModel>(url, userProfile, null, true, cancellationToken);
        }

        public async Task DeleteProfileImage(CancellationToken cancellationToken = default)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/profile/image";
            // The image and cover deletions differ only in the last path segment.
            await _restApiService.Delete<object>(url, null, true, cancellationToken);
        }

        public async Task DeleteCoverImage(CancellationToken cancellationToken = default)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/profile/cover";
            await _restApiService.Delete<object>(url, null, true, cancellationToken);
        }

        public async Task PostChangePassword(string oldPassword, string newPassword, string newPasswordConfirmation, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/password";
            // The anonymous type's property names are what the serializer receives; the two new
            // password values are not compared here.
            var payload = new { OldPassword = oldPassword, NewPassword = newPassword, ConfirmPassword = newPasswordConfirmation };
            await _restApiService.Post<object, object>(url, payload, null, true, cancellationToken);
        }

        /// <summary>
        /// Sent without a token: the reset code proves the user.
        /// </summary>
        public async Task ResetPassword(string userId, string newPassword, string newPasswordConfirmation, string resetCode, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/password/reset";
            var payload = new { UserId = userId, NewPassword = newPassword, ConfirmPassword = newPasswordConfirmation, Code = resetCode };
            // userId and resetCode are sent in the body, not the path.
            await _restApiService.Post<object, object>(url, payload, null, false, cancellationToken);
        }

        /// <summary>
        /// Each brand list is numbered from 1 within its brand type, in the order sponsors,
        /// partnerships, supported.
        /// </summary>
        public async Task<IList<BrandListItem>> GetBrandsAsync(string entityId, string paginationToken, CancellationToken cancellationToken)
        {
            // entityId goes into the path without encoding, and this request carries no pagination
            // token.
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/users/{entityId}/brands";
            var (data, _) = await _restApiService.Get<BrandsResponse>(url, null, true, cancellationToken);

            // The index from Select starts at 0, hence i + 1. For example, two sponsors and one
            // partnership become sponsors 1 and 2 and partnership 1. A missing list counts as
            // empty.
            var sponsors = data?.Sponsors?.Select((c, i) => c.With(i + 1, BrandType.Sponsors)) ?? Enumerable.Empty<BrandListItem>();
            var partnerships = data?.Partnerships?.Select((c, i) => c.With(i + 1, BrandType.Partnerships)) ?? Enumerable.Empty<BrandListItem>();
            var supported = data?.Supported?.Select((c, i) => c.With(i + 1, BrandType.Supported)) ?? Enumerable.Empty<BrandListItem>();
            // Union, unlike Concat, drops items that compare equal under BrandListItem's equality,
            // keeping the first occurrence in sponsors, partnerships, supported order.
            return sponsors.Union(partnerships).Union(supported).ToList();
        }

        /// <summary>
        /// False when the server refuses the change.
        /// </summary>
        public async Task<bool> AddBrandAsync(string entityId, string brandId, BrandType brandType, CancellationToken cancellationToken)
        {
            try
            {
                // PUT with no body; the route alone says which brand joins which type.
                await _restApiService.Put<object>(BrandUrl(entityId, brandId, brandType), null, true, cancellationToken);
                return true;
            }
            catch (ApiServiceException)
            {
                // Only ApiServiceException becomes false; cancellation and other exceptions still
                // propagate.
                return false;
            }
        }

        public async Task<bool> ChangeOrderAsync(string entityId, string brandId, BrandType brandType, int order, CancellationToken cancellationToken)
        {
            try
            {
                // The position travels as a query value. For example, order 3 gives
                // ".../brands/{type}/{brandId}?order=3".
                await _restApiService.Post<object>($"{BrandUrl(entityId, brandId, brandType)}?order={order}", null, true, cancellationToken);
                return true;
            }
            catch (ApiServiceException)
            {
                return false;
            }
        }

        public async Task<bool> RemoveAsync(string entityId, string brandId, BrandType brandType, CancellationToken cancellationToken = default)
        {
            try
            {
                // Uses the same route as AddBrandAsync, with DELETE in place of PUT.
                await _restApiService.Delete<object>(BrandUrl(entityId, brandId, brandType), null, true, cancellationToken);
                return true;
            }
            catch (ApiServiceException)
            {
                // Like the other brand edits, a refused request returns false rather than
                // throwing.
                return false;
            }
        }

        /// <summary>
        /// The brand type goes into the path as its number.
        /// </summary>
        private string BrandUrl(string userId, string brandId, BrandType brandType) => $"{BASE_ADDRESS_ANGLERAPI}api/users/{userId}/brands/{(int)brandType}/{brandId}";
    }
}
