using System.Threading.Tasks;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.AccountVerification.Utils
{
    /// <summary>
    /// Checks a typed email address for common typos in its domain.
    /// </summary>
    public interface IMailCheckerHelper
    {
        /// <summary>
        /// Returns the address to use (corrected when a typo was fixed) and what the check found.
        /// </summary>
        Task<(string email, EmailState state)> CheckAsync(string email);
    }
}
