using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.SignUp;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Account calls of the sign-up, forgotten-password and verification screens.
    /// </summary>
    public interface IAccountService
    {
        Task<bool> IsUsernameAvailableAsync(string username, CancellationToken cancellationToken);

        Task<bool> IsEmailAvailableAsync(string email, CancellationToken cancellationToken);

        /// <summary>
        /// Creates the account; the caller then signs in with the username and password.
        /// </summary>
        Task RegisterAsync(RegistrationModel registration, CancellationToken cancellationToken);

        /// <summary>
        /// Emails a password reset link to the address.
        /// </summary>
        Task ForgotPasswordAsync(string email, CancellationToken cancellationToken);

        /// <summary>
        /// Sets the signed-in user's email (when changed) and sends a verification link to it.
        /// </summary>
        Task SendEmailVerificationAsync(string email, CancellationToken cancellationToken);

        /// <summary>
        /// Sets the signed-in user's phone number (E.164) and texts a verification code to it.
        /// </summary>
        Task SendPhoneVerificationAsync(string phoneNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Confirms the phone number (E.164) with the code texted to it; a wrong code fails with the
        /// server's error.
        /// </summary>
        Task ConfirmPhoneVerificationAsync(string phoneNumber, string code, CancellationToken cancellationToken);
    }
}
