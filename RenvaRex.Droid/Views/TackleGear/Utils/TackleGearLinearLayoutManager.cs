/*
 * Estimates a list's vertical scroll position from item heights it has measured itself. After each
 * layout pass, the height of every attached child is stored under its adapter position. The offset
 * is then the stored heights of all earlier positions plus how far the first attached child sits
 * above the top. UpdateLastScrollY saves that offset, and OnItemsAdded uses it to return to the
 * top when items arrive while the list was at zero.
 */
using System;
using Android.Content;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using AndroidRecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using MvvmCross.DroidX.RecyclerView;
using RenvaRex.Core;
using System.Collections.Generic;

namespace RenvaRex.Droid.Views.TackleGear.Utils
{
    public class TackleGearLinearLayoutManager : MvxGuardedLinearLayoutManager
    {
        int _lastComputedScrollY = 0;
        /// <summary>
        /// Adapter position to last measured pixel height; entries are only added or overwritten.
        /// </summary>
        readonly Dictionary<int, int> _childSizesMap = new Dictionary<int, int>();

        public TackleGearLinearLayoutManager(Context context) : base(context)
        {
        }

        protected TackleGearLinearLayoutManager(IntPtr ptr, JniHandleOwnership transfer) : base(ptr, transfer)
        {
        }

        public void UpdateLastScrollY(AndroidRecyclerView recyclerView)
        {
            _lastComputedScrollY = recyclerView.ComputeVerticalScrollOffset();
        }

        public override void OnLayoutCompleted(AndroidRecyclerView.State state)
        {
            base.OnLayoutCompleted(state);

            for (var i = 0; i < ChildCount; i++)
            {
                try
                {
                    var child = GetChildAt(i);
                    _childSizesMap[GetPosition(child)] = child.Height;
                }
                catch (Exception e)
                {
                    RenvaRexLogger.Instance.Exception(e);
                }
            }
        }

        public override int ComputeVerticalScrollOffset(AndroidRecyclerView.State state)
        {
            try
            {
                if (ChildCount == 0)
                    return 0;

                var child = GetChildAt(0);
                var firstVisiblePosition = GetPosition(child);

                // The first child's Y is negative once it is partly scrolled off, so Y -30 adds
                // 30.
                var scrollOffset = (int) -(child.GetY());

                // Positions never laid out add nothing; with heights 100 and 120 at positions 0
                // and 1 and the first child at position 2 with Y -30, the result is 250.
                for (var i = 0; i < firstVisiblePosition; i++)
                    if (_childSizesMap.TryGetValue(i, out var childSize))
                        scrollOffset += childSize;

                return scrollOffset;
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
                return base.ComputeVerticalScrollOffset(state);
            }
        }

        public override void OnItemsAdded(AndroidRecyclerView recyclerView, int positionStart, int itemCount)
        {
            base.OnItemsAdded(recyclerView, positionStart, itemCount);

            // A stored offset of zero means the list was at its top.
            if (_lastComputedScrollY == 0 && recyclerView != null)
                recyclerView.SmoothScrollToPosition(0);
        }
    }
}
