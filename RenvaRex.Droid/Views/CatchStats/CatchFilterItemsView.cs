/*
 * Shows a searchable, selectable list of catch filter items, with a Done action in the toolbar.
 * OnCreateView sets up the toolbar, then the search view, then the list adapter, and only then
 * creates bindings, because the bindings target the adapter. Typed search text goes straight to
 * the view model's SearchCommand. The view model's Items, ItemSelectedCommand and ShowSearch flow
 * back one way. The adapter's two change hooks share the _needsToScrollToTop flag, so the list
 * returns to the top when items are inserted at index 0 while row 0 was the first visible row.
 */
using System;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Com.Miguelcatalan.Materialsearchview;
using RenvaRex.Core.Resources;
using RenvaRex.Core.ViewModels.CatchStats;
using RenvaRex.Core.ViewModels.Containers;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Lists.Adapters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Graphics.Drawables;
using AndroidX.VectorDrawable.Graphics.Drawable;
using System.Collections.Specialized;

namespace RenvaRex.Droid.Views.CatchStats
{
    /// <summary>
    /// Hosted in frame_container of the activity for NavigationBottomSheetContainerViewModel and
    /// added to the back stack, so Back returns to the previous fragment in that container.
    /// </summary>
    [MvxFragmentPresentation(ActivityHostViewModelType = typeof(NavigationBottomSheetContainerViewModel)
                            , FragmentContentId = Resource.Id.frame_container
                            , AddToBackStack = true)]
    public class CatchFilterItemsView : BaseFragment<CatchFilterItemsViewModel>,
                                        View.IOnClickListener,
                                        MaterialSearchView.ISearchViewListener,
                                        MaterialSearchView.IOnQueryTextListener
    {
        MvxRecyclerView _list;
        ListAdapter _adapter;
        MaterialSearchView _materialSearchView;
        IMenuItem _searchMenuItem;
        bool _showSearch;
        /// <summary>
        /// Set by DataSetWillChange and cleared by DataSetChanged after a single scroll.
        /// </summary>
        bool _needsToScrollToTop;

        public override int BackIconResId => Resource.Drawable.image_arrow_left_black;

        /// <summary>
        /// Setter target of the one-way ShowSearch binding. It can run before the options menu
        /// exists, in which case UpdateSearchMenuVisibility changes nothing and OnCreateOptionsMenu
        /// applies visibility later.
        /// </summary>
        public bool ShowSearch { get => _showSearch; set {
                _showSearch = value;
                UpdateSearchMenuVisibility();
            }
        }

        public override View OnCreateView(LayoutInflater inflater,
                                          ViewGroup container,
                                          Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            view.FindViewById<Toolbar>(Resource.Id.toolbar).Title = ViewModel.ViewName;
            // OnCreateOptionsMenu uses _materialSearchView, so SetupSearch must have run by the
            // time the menu is created.
            HasOptionsMenu = true;
            this.CreateToolbar(view, "Toolbar_Img_Back", true);
            SetupSearch(view);
            SetupList(view);
            Bind();

            return view;
        }

        void SetupSearch(View view)
        {
            _materialSearchView = view.FindViewById<MaterialSearchView>(Resource.Id.materialSearch);
            // No suggestions adapter is attached to the search view.
            _materialSearchView.SetAdapter(null);
            _materialSearchView.SetOnSearchViewListener(this);
            _materialSearchView.SetOnQueryTextListener(this);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.common_toolbar_done, menu);
            menu.FindItem(Resource.Id.done_menu).SetTitle(Strings.Done);
            _searchMenuItem = menu.FindItem(Resource.Id.search_menu);
            _searchMenuItem.SetIcon(VectorDrawableCompat.Create(Resources, Resource.Drawable.vector_search_empty, Activity.Theme));
            // Links the toolbar search item to the search view, so tapping the item opens the
            // search view.
            _materialSearchView.SetMenuItem(_searchMenuItem);

            // Applied again here because a ShowSearch update that arrived before the menu existed
            // found _searchMenuItem null. Visibility is read from ViewModel.ShowSearch, not from
            // _showSearch.
            UpdateSearchMenuVisibility();
        }

        void UpdateSearchMenuVisibility()
        {
            // Both ViewModel and the menu item may still be null when the binding first sets
            // ShowSearch; either case leaves visibility unchanged.
            if (ViewModel is not null)
            {
                _searchMenuItem?.SetVisible(ViewModel.ShowSearch);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.done_menu)
            {
                // Returns true even if there is no view model or command, so base handling is
                // skipped for Done.
                ViewModel?.DoneCommand?.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        void SetupList(View view)
        {
            // The adapter shares the fragment's binding context, so item views bind through the
            // same context.
            _adapter = new ListAdapter((IMvxAndroidBindingContext)BindingContext);
            _adapter.DataSetWillChange = DataSetWillChange;
            _adapter.DataSetChanged = DataSetChanged;

            _list = view.FindViewById<MvxRecyclerView>(Resource.Id.catch_filter_list);

            var decoration = new DividerItemDecoration(_list.Context, DividerItemDecoration.Vertical);
            decoration.Drawable = ContextCompat.GetDrawable(Activity, Resource.Drawable.divider_line_drawable);

            _list.Adapter = _adapter;
            _list.AddItemDecoration(decoration);
        }

        void DataSetChanged(NotifyCollectionChangedEventArgs obj)
        {
            if (_needsToScrollToTop)
            {
                // Cleared before scrolling, so later changes do not scroll again unless another
                // top insert sets the flag.
                _needsToScrollToTop = false;
                _list.ScrollToPosition(0);
            }
        }

        void DataSetWillChange(NotifyCollectionChangedEventArgs obj)
        {
            // Only an Add whose new items start at index 0 is checked, and the flag records
            // whether row 0 was the first visible row at that moment. Example: first visible
            // position 0 gives true, and DataSetChanged then scrolls to 0 so the new top rows
            // show. First visible position 7 gives false, and the scroll position is left alone.
            if (obj.NewStartingIndex == 0 && obj.Action == NotifyCollectionChangedAction.Add)
            {
                var layoutManager = _list.GetLayoutManager() as LinearLayoutManager;
                var visibleItemPosition = layoutManager.FindFirstVisibleItemPosition();
                _needsToScrollToTop = visibleItemPosition == 0;
            }
        }

        protected void Bind()
        {
            var set = this.CreateBindingSet<CatchFilterItemsView, CatchFilterItemsViewModel>();

            // All three bindings are one way; the view never writes back to the view model.
            set.Bind(this).For(c => c.ShowSearch).To(vm => vm.ShowSearch).OneWay();
            set.Bind(_adapter).For(c => c.ItemsSource).To(vm => vm.Items).OneWay();
            set.Bind(_adapter).For(c => c.ItemSelectedCommand).To(vm => vm.ItemSelectedCommand).OneWay();

            set.Apply();
        }

        protected override int GetViewResourceId() => Resource.Layout.view_catch_filter_items;

        public void OnSearchViewClosed()
        {

        }

        public void OnSearchViewShown()
        {

        }

        public void OnSubmitButtonClicked()
        {

        }

        /// <summary>
        /// Each text change runs SearchCommand with the whole current query, so filtering follows
        /// every keystroke. Returning true marks the event as handled.
        /// </summary>
        public bool OnQueryTextChange(string p0)
        {
            ViewModel.SearchCommand?.Execute(p0);
            return true;
        }

        /// <summary>
        /// Submitting sends the same query through the same command.
        /// </summary>
        public bool OnQueryTextSubmit(string p0)
        {
            ViewModel.SearchCommand?.Execute(p0);
            return true;
        }
    }
}
