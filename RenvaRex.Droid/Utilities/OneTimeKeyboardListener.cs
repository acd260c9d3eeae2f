/*
 * Global-layout listener that runs an action once, the first time the root view is taller than the
 * content view by more than 200.ToDIP. After that it unregisters itself.
 */
using System;
using Android.Content;
using Android.Views;
using RenvaRex.Droid.Utilities.Extensions;

namespace RenvaRex.Droid.Utilities;

public class OneTimeKeyboardListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
{
    private readonly Action _action;
    private readonly View _view;
    private readonly Context _context;

    public OneTimeKeyboardListener(Context context, View view, Action action)
    {
        _action = action;
        _view = view;
        _context = context;
    }

    public void OnGlobalLayout()
    {
        // A zero handle means the view's Java peer is gone, so it is not touched.
        if (_view.Handle == IntPtr.Zero)
            return;

        if (_view.RootView.Height - _view.Height > 200.ToDIP(_context.Resources))
        {
            _action?.Invoke();
            // Unregistering right after invoking the action is what makes the listener fire only
            // once.
            _view.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
        }
    }
}
