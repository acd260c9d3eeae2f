/*
 * Activity that hosts paged tabs. A subclass supplies the layout id, OnCreate inflates it and
 * finds the ViewPager and TabLayout, and OnPostCreate binds Pages from the view model. Each
 * non-null Pages value builds a new caching fragment adapter on the activity's
 * SupportFragmentManager and links the tabs to it. If the pager has not been found yet, setup
 * waits in _setUITabsPending until OnCreate. The back button runs the view model's BackCommand
 * instead of the default behaviour, and tab selections are logged.
 */
using Android.Content;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Utilities.Extensions;
using Google.Android.Material.Tabs;
using AndroidX.ViewPager.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using System.Collections.Generic;
using Android.Util;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Binding.BindingContext;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Droid.Views.Adapters;

namespace RenvaRex.Droid.Views
{
    public abstract class BasePagesView<V, M> : BaseView<M>, TabLayout.IOnTabSelectedListener
        where V : class, IMvxBindingContextOwner
        where M : BaseViewModel, IPageViewModel
    {
        protected readonly LazyResolve<ILog> _log = new LazyResolve<ILog>();
        protected ViewPager _viewPager;
        protected TabLayout _tabs;
        private bool _setUITabsPending;
        protected int _initialBindingDelay = 0;

        /// <summary>
        /// A layout that contains viewPager must also contain tabs, because SetupTabs uses _tabs
        /// without a null check.
        /// </summary>
        protected abstract int GetViewResourceId();

        private IList<Page> _pages;
        public IList<Page> Pages
        {
            get { return _pages; }
            set
            {
                _pages = value;
                if (value != null)
                {
                    SetupTabs();
                }
            }
        }

        protected virtual void SetupTabs()
        {


            if (_viewPager != null)
            {
                // Each call builds a fresh adapter that carries the current _initialBindingDelay.
                var adapter = new MvxCustomCachingFragmentStatePagerAdapter(this, SupportFragmentManager, _pages) { InitialBindingDelay = _initialBindingDelay };
                _viewPager.OffscreenPageLimit = 1;
                _viewPager.Adapter = adapter;
                _tabs.SetupWithViewPager(_viewPager);

                _tabs.AddOnTabSelectedListener(this);

                // More than three pages use scrollable tabs; for example, four pages scroll and
                // three stay fixed.
                _tabs.TabMode = _pages.Count > 3 ? TabLayout.ModeScrollable : TabLayout.ModeFixed;
                // Opens on the page the view model selects.
                _viewPager.CurrentItem = ViewModel.PageIndex;
            }
            else
            {
                _setUITabsPending = true;
            }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(GetViewResourceId());
            _viewPager = FindViewById<ViewPager>(Resource.Id.viewPager);
            _tabs = FindViewById<TabLayout>(Resource.Id.tabs);

            // Runs any setup that was requested before the pager existed.
            if (_setUITabsPending)
            {
                SetupTabs();
                _setUITabsPending = false;
            }


        }

        protected override void OnPostCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            // Bound here, after OnCreate has found the pager, so the first Pages value goes
            // straight into SetupTabs.
            var set = this.CreateBindingSet<BasePagesView<V, M>, M>();

            set.Bind(this).For(c => c.Pages).To(vm => vm.Pages);

            set.Apply();
        }

        public override void OnBackPressed()
        {
            // A null ViewModel fails this type test, and the press is then swallowed;
            // base.OnBackPressed is never called, so the activity does not close by itself.
            if (ViewModel is not BaseViewModel viewModel)
            {
                return;
            }
            // If BackCommand is null, pressing back does nothing.
            viewModel.BackCommand?.Execute();
        }


        public virtual void OnTabSelected(TabLayout.Tab tab)
        {
            // Logs navigation with the page list and the newly selected position.
            _log.Value.TrackNavigation(Pages, tab.Position);
        }

        public virtual void OnTabReselected(TabLayout.Tab tab)
        {

        }

        public virtual void OnTabUnselected(TabLayout.Tab tab)
        {

        }
    }
}
