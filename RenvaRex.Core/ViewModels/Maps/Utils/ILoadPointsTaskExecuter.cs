/*
 * Runs a cancellable task delegate under a given cancellation token.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface ILoadPointsTaskExecuter
{
    Task Execute(Func<CancellationToken, Task> task, CancellationToken cancellationToken);
}
