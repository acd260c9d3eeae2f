/*
 * Search results list for location search on the content map, bound to a
 * LocationSearchListViewModelComponent. OnInflateCompleted first builds the adapter and scroll
 * listener in SetUISearch, then binds them, because the bindings target those objects. Paging runs
 * from the scroll listener's RequestMoreData event into the adapter. The view model supplies the
 * adapter's RequestMoreDataCommand and the listener's ReachedDataEnd. Displaying lets the host
 * tell the view model that the list has been shown.
 */
using System;
using Android.Content;
using Android.Util;
using AndroidX.AppCompat.Content.Res;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using RenvaRex.Droid.Controls.FAList.Adapters;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Lists;
using RenvaRex.Droid.Lists.Utilities;
using RenvaRex.Droid.Views.CustomMvx;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Maps.Controls
{
    public class ContentMapSearchResultsView : MvxLinearControl<LocationSearchListViewModelComponent>
    {
        MvxRecyclerView _searchResultList;
        FAListAdapter _searchAdapter;
        FAListOnScrollListener _searchResultListScrollListener;

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java instance.
        /// </summary>
        public ContentMapSearchResultsView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Passes the results layout id to the base control along with the context and attributes.
        /// </summary>
        public ContentMapSearchResultsView(Context context, IAttributeSet attrs) : base(Resource.Layout.view_content_map_search_results, context, attrs)
        {
        }

        protected override void OnInflateCompleted()
        {
            SetUISearch();

            //set bindings
            var bindingSet = this.CreateBindingSet<ContentMapSearchResultsView, LocationSearchListViewModelComponent>();

            // The listener's ReachedDataEnd follows the view model's value; the item click and
            // paging commands are bound onto the adapter.
            bindingSet.Bind(_searchResultListScrollListener).For(a => a.ReachedDataEnd).To(m => m.ReachedDataEnd);
            bindingSet.Bind(_searchAdapter).For(a => a.ItemClick).To(m => m.ItemSelectedCommand);
            bindingSet.Bind(_searchAdapter).For(a => a.RequestMoreDataCommand).To(m => m.RequestMoreDataCommand);

            bindingSet.Apply();
        }

        void SetUISearch()
        {
            // One style object is handed to the adapter for the rows it creates, including the
            // placeholder drawable used when a row has no image.
            var mainStyle =
                new FAListItemViewHolderStyle
                {
                    ImageStyle = ImageStyle.HorizontalLeft,
                    NoImagePlaceholderResId = Resource.Drawable.image_location_placeholder,
                    ImageHeight = 24,
                    ImageWidth = 24,
                    ActionButtonWidth = 25,
                    ActionButtonHeight = 25,
                    ActionButtonMarginRight = 17,
                    ActionButtonBackground = AppCompatResources.GetDrawable(Context, Resource.Drawable.border_radius_4dp_solid_platinum_medium),
                    DataItemHeight = 48
                };

            _searchAdapter = new FAListAdapter((IMvxAndroidBindingContext)BindingContext, mainStyle);
            _searchResultList = FindViewById<MvxRecyclerView>(Resource.Id.content_map_search_result_list);
            
            // The scroll listener reads positions through this LinearLayoutManager, which comes
            // from the layout rather than from code here.
            var layoutManager = _searchResultList.GetLayoutManager() as LinearLayoutManager;
            _searchResultListScrollListener = new FAListOnScrollListener(layoutManager);
            // The listener's RequestMoreData event is handled by the adapter, which also holds the
            // bound RequestMoreDataCommand.
            _searchResultListScrollListener.RequestMoreData += _searchAdapter.OnRequestMoreData;

            _searchResultList.Adapter = _searchAdapter;
            _searchResultList.HasFixedSize = true;
            // Keeps up to 50 off-screen rows ready, and up to 40 recycled views in the pool entry
            // keyed by the control_fa_list_item layout id, so scrolling back and forth rebinds
            // fewer rows.
            _searchResultList.SetItemViewCacheSize(50);
            _searchResultList.GetRecycledViewPool().SetMaxRecycledViews(Resource.Layout.control_fa_list_item, 40);
            _searchResultList.AddOnScrollListener(_searchResultListScrollListener);
            // A second scroll listener hides the keyboard while the list is scrolled.
            _searchResultList.AddOnScrollListener(new HideKeyboardOnScrollListener(Context));
            _searchResultList.AddItemDecoration(new FAListDividerItemDecoration(Context));
        }

        /// <summary>
        /// The call is made only if DataContext is non-null, and the cast requires it to implement
        /// ILocationSearchListViewModelComponent.
        /// </summary>
        public void Displaying()
        {
            ((ILocationSearchListViewModelComponent)DataContext)?.DidShowAsync();
        }
    }
}
