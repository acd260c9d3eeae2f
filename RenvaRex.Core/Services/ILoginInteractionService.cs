/*
 * Asks asynchronously whether login should proceed with the given registration type.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Services
{
    public interface ILoginInteractionService
    {
        Task<bool> ContinueLoginWithAsync(RegisterType loginType);
    }
}
