/*
 * Attaches a one-shot keyboard listener to the content view of an Activity. A context that is not
 * an Activity, or that has no content view, is ignored and no listener is added.
 */
using System;
using Android.Content;
using Android.Views;

namespace RenvaRex.Droid.Utilities;

public static class OneTimeKeyboardExtensions
{
    public static void AddOneTimeKeyboardListener(this Context context, Action action)
    {
        if (context is Android.App.Activity activity &&
            activity.FindViewById(Android.Resource.Id.Content) is View view)
        {
            view.ViewTreeObserver.AddOnGlobalLayoutListener(new OneTimeKeyboardListener(context, view, action));
        }
    }
}
