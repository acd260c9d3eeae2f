/*
 * Turns RecyclerView scroll callbacks into paging events. Each scroll state change and each
 * vertical delta is passed straight on. On downward scrolls, the positions from the given
 * LinearLayoutManager decide whether to ask for more data near the end, or to report that the end
 * has been reached. Setting ReachedDataEnd turns off both of these checks.
 */
using System;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Controls.FAList.Utils
{
    public class FAListOnScrollListener : RecyclerView.OnScrollListener
    {
        public event Action RequestMoreData;
        public event Action ScrolledToEnd;
        public event Action<int> Scrolled;
        public event Action<int> StateChanged;

        public bool ReachedDataEnd { get; set; }

        private LinearLayoutManager _linearLayoutManager;

        public FAListOnScrollListener(LinearLayoutManager linearLayoutManager)
            : base()
        {
            _linearLayoutManager = linearLayoutManager;
        }

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            StateChanged?.Invoke(newState);
            base.OnScrollStateChanged(recyclerView, newState);
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            Scrolled?.Invoke(dy);

            // Only a positive dy, which means the content moved toward its end, can trigger
            // paging.
            if (dy > 0)
            {
                var visibleItemCount = recyclerView.ChildCount;
                var totalItemCount = _linearLayoutManager.ItemCount;
                var scrolledItemCount = _linearLayoutManager.FindFirstVisibleItemPosition();

                if (!ReachedDataEnd)
                {
                    // For example, with 50 items, 10 child views and the first visible position at
                    // 36, 40 <= 41 holds, so more data is requested. This can fire again on each
                    // later scroll event while the list stays inside this window.
                    if ((totalItemCount - visibleItemCount) <= scrolledItemCount + 5) // 5 fingerstick between load and reached end.
                    {
                        // Posting delays the request until after the current scroll callback has
                        // returned.
                        recyclerView.Post(() =>
                        {
                            RequestMoreData?.Invoke();
                        });
                    }
                }

                // For example, 10 child views plus a first visible position of 40 equals 50 items,
                // so the end is reported.
                if ((visibleItemCount + scrolledItemCount == totalItemCount) && !ReachedDataEnd)
                {
                    ScrolledToEnd?.Invoke();
                }
            }
        }
    }
}
