/*
 * Handles a quick action string asynchronously. skipHome defaults to false when callers omit it.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.DeepLinking
{
    public interface IQuickActionsManager
    {
        Task HandleQuickAction(string quickAction, bool skipHome = false);
    }
}
