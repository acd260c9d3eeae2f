/*
 * Detects a newer version, prompts or redirects for update, and decides whether to check.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    public interface IVersionCheckService
    {
        Task<bool> ThereIsNewVersion();

        void AskForUpdate();

        void RedirectForUpdate();

        bool HasToCheck();
    }
}
