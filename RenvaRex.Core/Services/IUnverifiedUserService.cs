/*
 * Checks user verification and handles an unverified user, with a snackbar flag.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    public interface IUnverifiedUserService
    {
        bool HasToShowSnackbarIfUnverified { get; }

        bool IsUserVerified();

        Task HandleUnverifiedUser();
    }
}
