// Stand-in for Mono.Android (no Android workload here): Android.Content.ContextWrapper.
using Android.Runtime;

namespace Android.Content;

/// <summary>
/// Unlike Android's, calls never reach the base context.
/// </summary>
public class ContextWrapper : Context
{
    Context _base;

    public ContextWrapper(Context @base)
    {
        _base = @base;
    }

    protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public Context BaseContext => _base;

    protected virtual void AttachBaseContext(Context @base) => _base = @base;
}
