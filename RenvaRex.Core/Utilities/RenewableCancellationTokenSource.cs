using System.Threading;

namespace RenvaRex.Core.Utilities;

/// <summary>
/// A cancellation source that can be started over: Renew cancels the work started with the
/// previous token and hands out a fresh one, so only the latest run stays alive.
/// </summary>
public class RenewableCancellationTokenSource
{
    private readonly object _lock = new object();
    private CancellationTokenSource _source = new CancellationTokenSource();

    /// <summary>
    /// The token of the current run.
    /// </summary>
    public CancellationToken Token
    {
        get
        {
            lock (_lock)
            {
                return _source.Token;
            }
        }
    }

    /// <summary>
    /// Cancels the current token and returns a new one, which is also cancelled when
    /// linkedToken is.
    /// </summary>
    public CancellationToken Renew(CancellationToken linkedToken = default)
    {
        CancellationTokenSource previous;
        CancellationToken token;
        lock (_lock)
        {
            previous = _source;
            _source = linkedToken.CanBeCanceled
                ? CancellationTokenSource.CreateLinkedTokenSource(linkedToken)
                : new CancellationTokenSource();
            token = _source.Token;
        }

        // Not disposed: tokens handed out earlier may still be read or linked after this.
        previous.Cancel();
        return token;
    }
}
