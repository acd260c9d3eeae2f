/*
 * Hosts a ViewPager and TabLayout for a paged detail view model, wired through MvvmCross bindings.
 * OnCreate finds the views and binds the page index, the pages, the tab-change interaction and the
 * title. Pages that arrive before the pager is found set a pending flag, and the tabs are built
 * once the views are found. Selecting a tab writes the index back to the view model and logs the
 * navigation. The interaction lets the view model switch tabs by passing a Page.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Views.Adapters;
using Google.Android.Material.Tabs;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidX.ViewPager.Widget;
using RenvaRex.Core.Utilities.Tabs;
using TabLayout = Google.Android.Material.Tabs.TabLayout;
using Google.Android.Material.AppBar;
using MvvmCross.WeakSubscription;
using MvvmCross.ViewModels;

namespace RenvaRex.Droid.Views
{
    public abstract class BasePagedEntityDetailView<TViewModel, TParameters> : BaseView<TViewModel>, View.IOnClickListener, TabLayout.IOnTabSelectedListener, IBasePagedEntityDetailView
                                                                               where TViewModel : PagedEntityDetailViewModel<TParameters>
                                                                               where TParameters : PagedEntityDetailsParameters
    {
        /// <summary>
        /// Backing value for PageIndex; compared before moving the pager.
        /// </summary>
        protected int _tabIndex;

        protected IReadOnlyList<Page> _pages;

        protected ViewPager _viewPager;

        protected TabLayout _tabs;

        protected View _viewPreviewInstance;

        protected AndroidX.AppCompat.Widget.Toolbar _toolbar;

        protected IMenuItem _actionFavoriteMenu;

        protected readonly LazyResolve<ILog> _log = new LazyResolve<ILog>();

        /// <summary>
        /// Set when Pages arrives while _viewPager is still null; OnCreate consumes it after
        /// looking up the views.
        /// </summary>
        private bool _setUITabsPending;

        private IDisposable _subscriptionChangeTabInteraction;

        private IMvxInteraction<Page> _changeTabInteraction;

        protected AppBarLayout _appBar;

        /// <summary>
        /// Disposes the old subscription before taking the new value, so only one interaction
        /// drives ChangeTab. Keeping the IDisposable keeps the weak subscription alive.
        /// </summary>
        public IMvxInteraction<Page> ChangeTabInteraction
        {
            get => _changeTabInteraction;
            set
            {
                _subscriptionChangeTabInteraction?.Dispose();
                _changeTabInteraction = value;
                _subscriptionChangeTabInteraction = _changeTabInteraction?.WeakSubscribe(ChangeTab);
            }
        }


        public int PageIndex
        {
            get => _tabIndex;
            set
            {
                // Checking both the stored index and the current item stops a loop with
                // OnTabSelected, which writes ViewModel.PageIndex back.
                if (_tabIndex != value)
                {
                    _tabIndex = value;
                    if (_viewPager != null && _viewPager.CurrentItem != _tabIndex)
                        _viewPager.CurrentItem = _tabIndex;
                }
            }

        }

        public IReadOnlyList<Page> Pages
        {
            get => _pages;
            set
            {
                _pages = value;

                // A null value clears the field but leaves the existing tabs in place.
                if (value != null)
                {
                    SetUITabs();
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            CreateToolbar("Toolbar_Img_Back", true);

            if (SupportActionBar != null)
            {
                SupportActionBar.Title = ViewModel.ViewName;
            }

            _viewPager = FindViewById<ViewPager>(Resource.Id.viewPager);
            _tabs = FindViewById<TabLayout>(Resource.Id.tabs);

            SetupAppBarIfExist();

            // Covers Pages being assigned before the pager existed; the bindings below are applied
            // only after this check.
            if (_setUITabsPending)
            {
                SetUITabs();
                _setUITabsPending = false;
            }

            var bindingSet = this.CreateBindingSet<BasePagedEntityDetailView<TViewModel, TParameters>, TViewModel>();
            bindingSet.Bind(this).For(b => b.PageIndex).To(m => m.PageIndex);
            bindingSet.Bind(this).For(b => b.Pages).To(vm => vm.Pages);
            bindingSet.Bind(this).For(v => v.ChangeTabInteraction).To(vm => vm.ChangeTabInteraction);
            bindingSet.Bind(this.SupportActionBar).For(a => a.TitleFormatted).To(m => m.ViewName);
            bindingSet.Apply();
        }

        private void SetupAppBarIfExist()
        {
            // Null when the layout has no view with this id; CollaseView then does nothing.
            _appBar = FindViewById<AppBarLayout>(Resource.Id.Activity_Addplace_Abl);
        }

        #region TabLayout Setup

        // iOS and Android both: we need to set the view pager
        // AFTER the view model has been set due to parameter
        // handler. We, unfortunately, can't use view model's parameters
        // to set the tablayout position, because our initialization is
        // so non-deterministic. However, we can use the pageindex, since
        // this REAALLY has to happen AFTER the viewmodel has initialized
        private void SetUITabs()
        {
            if (_viewPager != null)
            {
                _viewPager.Adapter = new MvxCustomCachingFragmentStatePagerAdapter(this, SupportFragmentManager, _pages);
                // Keeps one page on each side of the current one alive.
                _viewPager.OffscreenPageLimit = 1;
                _tabs.SetupWithViewPager(_viewPager);
                _tabs.TabMode = TabMode;
                _tabs.AddOnTabSelectedListener(this);
                // Uses the view model's index rather than _tabIndex, since the pager may be built
                // before the binding updates _tabIndex.
                _viewPager.CurrentItem = ViewModel.PageIndex;
                _viewPager.Adapter.NotifyDataSetChanged();
            }
            else
            {
                _setUITabsPending = true;
            }
        }

        public virtual int TabMode => TabLayout.ModeFixed;

        public virtual void OnTabSelected(TabLayout.Tab tab)
        {
            // Feeds the selection back to the view model, and through the binding to PageIndex;
            // that setter skips the pager because the values already match.
            ViewModel.PageIndex = tab.Position;
            _log.Value.TrackNavigation(this.Pages, tab.Position);
            CollaseView(tab);
        }

        private void CollaseView(TabLayout.Tab tab)
        {
            // Only the first tab keeps the app bar as it is; any other tab collapses it.
            if (tab.Position == 0) return;
            _appBar?.SetExpanded(false);
        }

        private void ChangeTab(object sender, MvvmCross.Base.MvxValueEventArgs<Page> e)
        {
            // IndexOf gives −1 for an unknown page, so nothing changes. Null Pages gives 0, which
            // selects the first tab. _viewPager must already exist.
            var index = Pages?.ToList()?.IndexOf(e.Value) ?? 0;
            if (index >= 0)
            {
                _viewPager.CurrentItem = index;
            }
        }


        public virtual void OnTabReselected(TabLayout.Tab tab)
        {
            // Reselecting writes the same index again, so the view model sees it even though the
            // tab did not change.
            ViewModel.PageIndex = tab.Position;
        }

        public virtual void OnTabUnselected(TabLayout.Tab tab)
        {
        }

        #endregion TabLayout Setup
    }
}
