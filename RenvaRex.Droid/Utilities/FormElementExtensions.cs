/*
 * Walks from a view up through its parents and returns the nearest AbsListView, the view itself
 * included. It returns null when the chain ends without finding one, including when a parent is
 * not a View.
 */
using Android.Views;
using Android.Widget;

namespace RenvaRex.Droid.Utilities;

	public static class FormElementExtensions
    {
        public static AbsListView GetFirstListView(this View view)
        {
            if (view is AbsListView container)
                return container;

            return view != null ? GetFirstListView(view.Parent as View) : null;
        }
    }
