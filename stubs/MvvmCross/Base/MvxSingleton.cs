// Stand-in for MvvmCross (not served by NuGet here): the base of all framework singletons.
namespace MvvmCross.Base;

/// <summary>
/// Keeps every live singleton so that ClearAllSingletons can reset the framework (between tests).
/// </summary>
public abstract class MvxSingleton : IDisposable
{
    private static readonly List<MvxSingleton> _singletons = new List<MvxSingleton>();

    protected MvxSingleton()
    {
        lock (_singletons)
        {
            _singletons.Add(this);
        }
    }

    public static void ClearAllSingletons()
    {
        MvxSingleton[] all;
        lock (_singletons)
        {
            all = _singletons.ToArray();
            _singletons.Clear();
        }

        foreach (var singleton in all)
        {
            singleton.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool isDisposing)
    {
    }
}
