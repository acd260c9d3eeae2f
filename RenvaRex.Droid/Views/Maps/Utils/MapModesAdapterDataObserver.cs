/*
 * Scrolls the map-mode list to the selected mode on the first full data change the adapter
 * reports, and ignores every later change.
 */
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Droid.Views.Maps.Utils
{
    public class MapModesAdapterDataObserver : RecyclerView.AdapterDataObserver
    {

        private readonly RecyclerView _recyclerView;
        private readonly FAObservableCollection<MapModeItemViewModel> _mapModes;
        private bool _isFirstTime = true;


        public MapModesAdapterDataObserver(RecyclerView recyclerView, FAObservableCollection<MapModeItemViewModel> mapModes)
        {
            _recyclerView = recyclerView;
            _mapModes = mapModes;
        }

        public override void OnChanged()
        {
            base.OnChanged();

            if (_isFirstTime)
            {
                // The flag is cleared before scrolling, so only the first OnChanged call moves the
                // list.
                _isFirstTime = false;

                // If the mode collection is null, the list scrolls to position 0.
                var position = _mapModes?.IndexOfFirstOrDefault(c => c.IsSelected) ?? 0;

                _recyclerView.ScrollToPosition(position);

            }
        }
    }
}
