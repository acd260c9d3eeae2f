// Stand-in for MvvmCross (not served by NuGet here): the disposable binding base.
namespace MvvmCross.Binding.Bindings;

public abstract class MvxBinding : IMvxBinding
{
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool isDisposing)
    {
    }
}
