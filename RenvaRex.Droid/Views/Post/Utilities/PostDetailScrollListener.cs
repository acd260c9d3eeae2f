/*
 * Relays RecyclerView scroll events to two delegates before the base listener runs. The delegates
 * can come from the constructor or be assigned later through the properties, so the parameterless
 * constructor yields a listener that does nothing until they are set.
 */
using System;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Views.Post.Utilities
{
    public class PostDetailScrollListener : RecyclerView.OnScrollListener
    {
        public Action<int> OnScrollStateChangedCallback { get; set; }
        public Action<int,int> OnScrolledCallback { get; set; }

        public PostDetailScrollListener()
        {
        }

        public PostDetailScrollListener(Action<int> onScrollStateChanged, Action<int, int> onScrolled)
        {
            OnScrollStateChangedCallback = onScrollStateChanged;
            OnScrolledCallback = onScrolled;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            // Receives the horizontal and vertical scroll deltas in that order; a null delegate is
            // skipped.
            OnScrolledCallback?.Invoke(dx, dy);

            base.OnScrolled(recyclerView, dx, dy);
        }

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            OnScrollStateChangedCallback?.Invoke(newState);

            base.OnScrollStateChanged(recyclerView, newState);
        }
    }
}
