/*
 * An Activity that shows a grid of catch summaries, bound through CatchSummaryAdapter to its view
 * model. Its scroll listener remembers the highest visible positions reported so far. When the
 * grid scrolls past them, it passes each newly revealed catch to the view model's impression
 * tracker, so an item is reported once until the collection is reset. Any exception during
 * tracking is logged instead of being thrown.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using RenvaRex.Core;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Models.Catches;
using RenvaRex.Core.ViewModels.Home.Discovery;
using RenvaRex.Droid.Lists.Utilities;
using RenvaRex.Droid.Views.MyCatches.Adapters;
using MvvmCross.Binding.Extensions;
using AbsListViewScrollState = Android.Widget.ScrollState;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using MvvmCross.Platforms.Android.Binding.Views;

namespace RenvaRex.Droid.Views.Home
{
    [Activity(
        Label = "Discover",
        Theme = "@style/MyTheme",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class DiscoveryRandomCatchesFragment : BaseView<DiscoveryRandomCatchesViewModel>,
                                                  View.IOnClickListener,
                                                  Android.Widget.AbsListView.IOnScrollListener                                                   
    {
        /// <summary>
        /// The visible range already reported. A value of -1 means nothing has been reported yet,
        /// so the first scroll starts from position 0.
        /// </summary>
        private int _firstVisibleItem = -1;
        private int _lastVisibleItem = -1;

        private CatchSummaryAdapter _adapter;
        private MvxGridView _gridView;
        private int _lastFirstVisiblePositionOnTouch;
        private ScrollMovement _scrollDirection;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.DiscoveryRandomCatchesView);

            FindViewById<TextView>(Resource.Id.lblTitle).Text = Strings.GetString("DiscoverTitle");

            _adapter = new CatchSummaryAdapter(this, BindingContext);
            // Resetting the items restarts tracking, so the new items are reported again as they
            // appear.
            _adapter.CollectionReset += () =>
            {
                _firstVisibleItem = -1;
                _lastVisibleItem = -1;
            };

            _gridView = FindViewById<MvxGridView>(Resource.Id.gridView);
            _gridView.Adapter = _adapter;
            _gridView.SetOnScrollListener(this);

            SetToolbar();
        }

        protected void SetToolbar()
        {
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar?.SetNavigationIcon(Resource.Drawable.ic_back_white);

            // The navigation click listener is attached only when the layout also contains the
            // back-button container.
            if (FindViewById<LinearLayout>(Resource.Id.toolbar_back_button) != null)
            {
                toolbar.SetNavigationOnClickListener(this);
            }
        }

        #region View implementation

        public void OnScroll(Android.Widget.AbsListView view,
                             int firstVisiblePosition,
                             int visibleItemCount,
                             int totalItemCount)
        {
            try
            {
                if (visibleItemCount > 0)
                {
                    // Acts only when the window has moved beyond what was already recorded;
                    // scrolling back up changes nothing.
                    if (firstVisiblePosition > _firstVisibleItem ||
                        firstVisiblePosition + visibleItemCount - 1 > _lastVisibleItem)
                    {
                        // The newly revealed range starts one past the last position reported
                        // earlier. If positions 0..5 were reported and the window is now 4..9, the
                        // range is 6..9. On the first call a window of 0..5 gives 0..5, because
                        // the old value is -1.
                        int lastLastVisibleItem = _lastVisibleItem + 1;
                        int newLastVisibleItem = firstVisiblePosition + visibleItemCount - 1;

                        _firstVisibleItem = firstVisiblePosition;
                        _lastVisibleItem = firstVisiblePosition + visibleItemCount - 1;

                        // Skips reporting when the recorded last position is at or beyond the
                        // adapter's item count.
                        if (firstVisiblePosition > _lastVisibleItem ||
                            _adapter.ItemsSource?.Count() <= _lastVisibleItem)
                        {
                            return;
                        }

                        var catches = _adapter.ItemsSource as IReadOnlyList<CatchSummaryModel>;
                        for (var i = lastLastVisibleItem; i <= newLastVisibleItem; i++)
                        {
                            var data = catches[i];
                            // Each position in the new range is sent once to the impression
                            // tracker's command.
                            ViewModel.ImpresionTrackerViewModelComponent.EntityBecameVisibleCommand.Execute(data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }

        public void OnScrollStateChanged(AbsListView view, AbsListViewScrollState scrollState)
        {
        }
        #endregion
    }
}
