using MvvmCross;

namespace RenvaRex.Core.Utilities;

/// <summary>
/// A Lazy that resolves T from the IoC container on first use of Value, for code that is not
/// built by the container (views, static helpers).
/// </summary>
public class LazyResolve<T> : Lazy<T> where T : class
{
    public LazyResolve()
        : base(() => Mvx.IoCProvider.Resolve<T>())
    {
    }
}
