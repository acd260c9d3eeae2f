// Stand-in for Mono.Android (no Android workload here): Android.Views.ViewTreeObserver; there is no layout pass here, so global-layout listeners run only when DispatchOnGlobalLayout is called.

namespace Android.Views;

public sealed partial class ViewTreeObserver : Java.Lang.Object
{
    readonly List<IOnGlobalLayoutListener> _globalLayoutListeners = new();

    internal ViewTreeObserver()
    {
    }

    public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener victim)
    {
        _globalLayoutListeners.Add(victim);
    }

    public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener victim)
    {
        _globalLayoutListeners.Remove(victim);
    }

    /// <summary>Tells the global-layout listeners that a layout pass is done.</summary>
    public void DispatchOnGlobalLayout()
    {
        foreach (var listener in _globalLayoutListeners.ToArray())
            listener.OnGlobalLayout();
    }
}
