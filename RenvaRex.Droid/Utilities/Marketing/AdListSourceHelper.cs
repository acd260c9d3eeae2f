/*
 * Turns RecyclerView adapter events into calls on each ad row's connector: the scroll direction,
 * when an ad row is about to be bound or has been bound, when an ad a few rows ahead should
 * preload, and when an ad view goes on or off screen. Direction is inferred by comparing each
 * position with the last one seen. Separate last positions are kept for view-type lookups and for
 * binds, so the state only makes sense for the one list whose events it receives.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.Utilities.Marketing;
using MvvmCross.DroidX.RecyclerView;

namespace RenvaRex.Droid.Utilities.Marketing
{
    public class AdListSourceHelper
    {
        /// <summary>
        /// Last position bound to an ad row; rows without a connector return early and leave it
        /// unchanged.
        /// </summary>
        private int _lastPosition = -1;
        private int _lastGetTypePosition = -1;
        
        public void OnBindViewHolder<TItem>(IEnumerable<TItem> items, MvxRecyclerViewHolder viewHolder, int position, int preloadAfter)
        {
            var connector = (viewHolder?.DataContext as IAdConnectedItem)?.AdConnector;
            if (connector is null)
            {
                return;
            }
            
            // An equal position counts as Down, so rebinding the same row does not flip the
            // direction.
            var direction = position >= _lastPosition ? AdListDirection.Down : AdListDirection.Up;
            connector.DidAttach(direction);

            // Preloads the item preloadAfter rows further along the scroll direction; for example,
            // position 10 with preloadAfter 3 preloads item 13 going down or item 7 going up.
            PreloadNextAd(items, position, preloadAfter, direction);
            
            _lastPosition = position;
        }

        public void OnGetViewType(object item, int position)
        {
            // The row just bound is skipped. Here only a position strictly greater than the
            // previous view-type lookup counts as Down, so an equal position counts as Up.
            if (position == _lastPosition ||
                !(item is IAdConnectedItem adConnectedItem) ||
                adConnectedItem.AdConnector is null)
            {
                return;
            }
            var direction = position > _lastGetTypePosition ? AdListDirection.Down : AdListDirection.Up;
            adConnectedItem.AdConnector.WillAttach(direction);
            _lastGetTypePosition = position;
        }

        private void PreloadNextAd<TItem>(IEnumerable<TItem> items, int position, int preloadAfter, AdListDirection direction)
        {
            if (preloadAfter > 0)
            {
                // Targets out of range, including negative ones near the top, give null from
                // ElementAtOrDefault, so nothing is preloaded.
                var num = direction == AdListDirection.Down ? preloadAfter : -preloadAfter;
                ((items.ElementAtOrDefault(position + num) as IAdConnectedItem)?.AdConnector)?.Preload(direction);
            }
        }
        
        public void OnViewAttachedToWindow(RecyclerView.ViewHolder viewHolder)
        {
            var connector = ((viewHolder as MvxRecyclerViewHolder)?.DataContext as IAdConnectedItem ?? (viewHolder as IAdCell)?.AdItem)?.AdConnector;
            if (connector is null)
            {
                return;
            }
            
            connector.AttachedObject = viewHolder;
            connector.IsVisible = true;
        }

        public void OnViewDetachedFromWindow(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            var connector = ((viewHolder as MvxRecyclerViewHolder)?.DataContext as IAdConnectedItem ?? (viewHolder as IAdCell)?.AdItem)?.AdConnector;
            // The connector is cleared only if it still points at this holder, so a connector
            // already attached to another visible holder is not marked invisible.
            if (connector is null || (connector.AttachedObject != viewHolder))
            {
                return;
            }

            connector.AttachedObject = null;
            connector.IsVisible = false;
        }
    }
}
