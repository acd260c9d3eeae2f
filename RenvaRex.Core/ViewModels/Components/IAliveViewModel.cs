/*
 * Gives a view model one cancellation token, AliveToken, that other components can read.
 */
namespace RenvaRex.Core.ViewModels.Components;

public interface IAliveViewModel
{
    public CancellationToken AliveToken { get; }
}
