// Stand-in for MvvmCross (not served by NuGet here): the typed singleton holder (MvxSingleton<T>.Instance).
using MvvmCross.Exceptions;

namespace MvvmCross.Base;

/// <summary>
/// The first instance created becomes Instance; a second one throws until the first is disposed.
/// </summary>
public abstract class MvxSingleton<TInterface> : MvxSingleton where TInterface : class
{
    public static TInterface Instance { get; private set; }

    protected MvxSingleton()
    {
        if (Instance != null)
        {
            throw new MvxException("You cannot create more than one instance of MvxSingleton<{0}>", typeof(TInterface).Name);
        }

        Instance = this as TInterface;
    }

    protected override void Dispose(bool isDisposing)
    {
        if (isDisposing && ReferenceEquals(Instance, this))
        {
            Instance = null;
        }

        base.Dispose(isDisposing);
    }
}
