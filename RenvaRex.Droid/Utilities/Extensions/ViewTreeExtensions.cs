/*
 * Delivers a view's width and height to a callback. The call is immediate when the view already
 * has a size; otherwise it waits for the next global layout. There, a one-shot listener removes
 * itself and runs GetSize again, which waits once more if the size is still zero.
 */
using System;
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class ViewTreeExtensions
    {
        #region Nested Types

        /// <summary>
        /// Layout listener that runs the action it was given. The action is set after construction
        /// so the lambda can capture the listener and remove it.
        /// </summary>
        private class Listener
            : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
        {
            #region Private Fields

            private Action _action;

            #endregion

            #region Public Methods

            public void SetAction(Action action)
            {
                _action = action;
            }

            public void OnGlobalLayout()
            {
                _action?.Invoke();
            }

            #endregion
        }

        #endregion

        #region Public Static Methods

        public static void GetSize(this View view, Action<int, int> callback)
        {
            // Either dimension being non-zero counts as measured, so a view of zero by N reports
            // at once.
            if (view.Height > 0 || view.Width > 0)
            {
                callback(view.Width, view.Height);
            }
            else if (view?.ViewTreeObserver == null)
            {
                // Reached only when both sizes are zero and there is no observer; the callback
                // then gets (0, 0).
                callback(0, 0);
            }
            else
            {
                var listener = new Listener();
                listener.SetAction(() =>
                {
                    view.ViewTreeObserver.RemoveOnGlobalLayoutListener(listener);
                    GetSize(view, callback);
                });

                view.ViewTreeObserver?.AddOnGlobalLayoutListener(listener);
            }
        }

        #endregion
    }
}
