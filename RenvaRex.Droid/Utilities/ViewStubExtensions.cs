/*
 * Postpones inflating a ViewStub until Display is first set to true. Then it posts the inflation
 * to the main thread, passes the inflated view to the binding callback and drops its references to
 * both. Once Display is true, any later set is ignored. A false value set earlier is stored but
 * does not prevent a later true.
 */
using Android.OS;
using Android.Views;
using System;

namespace RenvaRex.Droid.Utilities;

public class LazyStubBinding
{
    private Action<View> _bindingMethod;
    private ViewStub _viewStub;
    private bool _display;

    public bool Display
    {
        get => _display;

        set
        {
            // Ignoring sets after the first true keeps the stub from being inflated a second time.
            if (_display)
                return;

            _display = value;

            // fail fast if they set to false
            if (!value)
                return;

            // Posting to the main looper runs the inflation on the UI thread even when Display is
            // set from a background thread. The view exists only after the posted action runs.
            var handler = new Handler(Looper.MainLooper);

            handler.Post(() =>
            {
                try
                {
                    var view = _viewStub.Inflate();
                    _bindingMethod?.Invoke(view);

                    // Releasing the callback and stub lets them be collected once binding is done.
                    _bindingMethod = null;
                    _viewStub = null;
                }
                catch (ObjectDisposedException ex) 
                {
                    // don't wanna do anything
                }
            });
        }
    }

    public LazyStubBinding(Action<View> bindingMethod, ViewStub viewStub)
    {
        _bindingMethod = bindingMethod;
        _viewStub = viewStub;
    }
}

public static class ViewSubExtensions
{
    /// <summary>
    /// Calling Bind only creates the wrapper. Nothing is inflated until Display is set to true.
    /// </summary>
    public static LazyStubBinding Bind(this ViewStub viewStub, Action<View> bindingMethod) => new LazyStubBinding(bindingMethod, viewStub);
}
