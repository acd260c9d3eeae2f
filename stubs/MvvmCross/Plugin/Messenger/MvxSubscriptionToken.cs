// Stand-in for MvvmCross (not served by NuGet here): the token of a messenger subscription; disposing it unsubscribes.
namespace MvvmCross.Plugin.Messenger;

/// <summary>
/// Keeps the subscriber's action alive while the token lives, so a weak subscription lasts as
/// long as its token.
/// </summary>
public sealed class MvxSubscriptionToken : IDisposable
{
    private readonly object[] _dependentObjects;
    private Action _disposeMe;

    public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects)
    {
        Id = id;
        _disposeMe = disposeMe;
        _dependentObjects = dependentObjects;
    }

    public Guid Id { get; private set; }

    public void Dispose()
    {
        Interlocked.Exchange(ref _disposeMe, null)?.Invoke();
    }
}
