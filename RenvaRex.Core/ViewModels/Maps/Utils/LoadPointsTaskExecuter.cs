namespace RenvaRex.Core.ViewModels.Maps.Utils;

/// <summary>
/// Runs the point loads one at a time, in the order they are asked for, so a burst of tile loads
/// does not flood the map API. A load whose token is cancelled while waiting does not start.
/// </summary>
public class LoadPointsTaskExecuter : ILoadPointsTaskExecuter
{
    private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

    public async Task Execute(Func<CancellationToken, Task> task, CancellationToken cancellationToken)
    {
        await _semaphore.WaitAsync(cancellationToken);
        try
        {
            await task(cancellationToken);
        }
        finally
        {
            _semaphore.Release();
        }
    }
}
