/*
 * Whenever the RecyclerView comes to rest, the listener asks the snap helper for the centered
 * view. It raises SnapPositionChanged only if that view's adapter position differs from
 * SnapPosition, which the carousel also sets directly.
 */
using System;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Controls.Maps
{
   public class MapItemsCarouselViewScrollListener : RecyclerView.OnScrollListener
    {
        private SnapHelper _snapHelper;

        public int SnapPosition { get; set; }
        public event Action<int> SnapPositionChanged;
        
        public MapItemsCarouselViewScrollListener (SnapHelper snapHelper)
        {
            _snapHelper = snapHelper;
        } 
        
        public override void OnScrollStateChanged (RecyclerView recyclerView, int newState)
        {
            if (newState == RecyclerView.ScrollStateIdle)
            {
                var layoutManager = recyclerView.GetLayoutManager();
                var centerView = _snapHelper.FindSnapView(recyclerView.GetLayoutManager());
                // With no snap view, for example when there are no children, SnapPosition is left
                // as is and the method returns before the base call.
                if (centerView == null)
                {
                    return;
                }

                var position = layoutManager.GetPosition(centerView);
                if (SnapPosition != position)
                {
                    SnapPosition = position;
                    SnapPositionChanged?.Invoke(SnapPosition);
                }
            }
            base.OnScrollStateChanged(recyclerView, newState);
        }

        /// <summary>
        /// Resets silently, so a later settle on item 0 raises no event.
        /// </summary>
        public void Reset()
        {
            SnapPosition = 0;
        }
    } 
}
