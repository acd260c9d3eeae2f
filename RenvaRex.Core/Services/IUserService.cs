using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Models.UserProfile;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// The signed-in user's profile, images, password and brands.
    /// </summary>
    public interface IUserService : IBrandableEntityService
    {
        Task<UserProfileModel> GetProfile(CancellationToken cancellationToken);

        Task PostUserProfile(UserProfileModel userProfile, CancellationToken cancellationToken);

        Task DeleteProfileImage(CancellationToken cancellationToken = default);

        Task DeleteCoverImage(CancellationToken cancellationToken = default);

        Task PostChangePassword(string oldPassword, string newPassword, string newPasswordConfirmation, CancellationToken cancellationToken);

        /// <summary>
        /// Sets a new password with the reset code the user received.
        /// </summary>
        Task ResetPassword(string userId, string newPassword, string newPasswordConfirmation, string resetCode, CancellationToken cancellationToken);

        /// <summary>
        /// Same as IBrandableEntityService.RemoveAsync, with the token optional.
        /// </summary>
        new Task<bool> RemoveAsync(string entityId, string brandId, BrandType brandType, CancellationToken cancellationToken = default);
    }
}
