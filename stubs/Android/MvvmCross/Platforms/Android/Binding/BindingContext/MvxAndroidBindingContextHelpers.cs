// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidBindingContextHelpers, the binding context of the inflation in progress.
namespace MvvmCross.Platforms.Android.Binding.BindingContext;

public static class MvxAndroidBindingContextHelpers
{
    [ThreadStatic]
    private static Stack<IMvxAndroidBindingContext> _stack;

    /// <summary>
    /// The context whose BindingInflate is running on this thread, or null outside one.
    /// </summary>
    public static IMvxAndroidBindingContext Current()
        => _stack is { Count: > 0 } ? _stack.Peek() : null;

    internal static IDisposable Push(IMvxAndroidBindingContext context)
    {
        (_stack ??= new Stack<IMvxAndroidBindingContext>()).Push(context);
        return new Popper();
    }

    private sealed class Popper : IDisposable
    {
        private bool _popped;

        public void Dispose()
        {
            if (!_popped)
            {
                _popped = true;
                _stack.Pop();
            }
        }
    }
}
