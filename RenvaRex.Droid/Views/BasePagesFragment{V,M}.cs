/*
 * Fragment version of the paged-tabs host: a ViewPager and TabLayout built from the view model's
 * Pages list. Pages can arrive before the views exist. In that case SetupTabs only sets
 * _setUITabsPending, and PopulateChildViews runs the setup once the pager and tabs have been
 * found. The Pages binding is applied after that, so each later non-null Pages value rebuilds the
 * adapter straight away. Tab selections are reported to the log service along with the page list.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.ViewPager.Widget;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Utilities.Extensions;
using RenvaRex.Droid.Views.Adapters;
using Google.Android.Material.Tabs;
using MvvmCross.Binding.BindingContext;
using System.Collections.Generic;

namespace RenvaRex.Droid.Views
{
    public abstract class BasePagesFragment<V, M> : BaseFragment<M>, TabLayout.IOnTabSelectedListener
        where V : class, IMvxBindingContextOwner
        where M : BaseViewModel, IPageViewModel
    {
        protected readonly LazyResolve<ILog> _log = new LazyResolve<ILog>();
        protected ViewPager _viewPager;
        protected TabLayout _tabs;
        private bool _setUITabsPending;
        /// <summary>
        /// Copied into each new adapter; subclasses must change it before tabs are set up for it to
        /// take effect.
        /// </summary>
        protected int _initialBindingDelay = 0;

        protected IList<Page> _pages;
        protected MvxCustomCachingFragmentStatePagerAdapter _viewPagerAdapter;

        /// <summary>
        /// Subclasses build the binding set; PopulateChildViews adds the Pages binding to it and
        /// applies it.
        /// </summary>
        protected abstract MvxFluentBindingDescriptionSet<V, M> CreateBindingSet();

        public IList<Page> Pages
        {
            get { return _pages; }
            set
            {
                // Assigning null keeps the existing adapter and tabs unchanged.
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
                _viewPagerAdapter = CreatePagerAdapter();
                _viewPagerAdapter.InitialBindingDelay = _initialBindingDelay;
                // Keeps one page on each side alive off-screen.
                _viewPager.OffscreenPageLimit = 1;
                _viewPager.Adapter = _viewPagerAdapter;
                _tabs.SetupWithViewPager(_viewPager);

                _tabs.AddOnTabSelectedListener(this);

                // Four or more pages scroll; three or fewer share the width as fixed tabs.
                _tabs.TabMode = _pages.Count > 3 ? TabLayout.ModeScrollable : TabLayout.ModeFixed;
                _viewPager.CurrentItem = ViewModel.PageIndex;
            }
            else
            {
                _setUITabsPending = true;
            }
        }


        protected virtual MvxCustomCachingFragmentStatePagerAdapter CreatePagerAdapter()
        {
            // Uses ChildFragmentManager so the page fragments are nested inside this fragment, not
            // the activity.
            return new MvxCustomCachingFragmentStatePagerAdapter(Activity, ChildFragmentManager, _pages);
        }

        protected override void PopulateChildViews(View view)
        {
            base.PopulateChildViews(view);
            _viewPager = view.FindViewById<ViewPager>(Resource.Id.viewPager);
            _tabs = view.FindViewById<TabLayout>(Resource.Id.tabs);

            // Covers a Pages value assigned before the views were found; it must run before the
            // binding below applies.
            if (_setUITabsPending)
            {
                SetupTabs();
                _setUITabsPending = false;
            }

            var set = CreateBindingSet();

            set.Bind(this).For(c => c.Pages).To(vm => vm.Pages);


            set.Apply();
        }

        public virtual void OnTabSelected(TabLayout.Tab tab)
        {
            // Logs navigation with the full page list and the newly selected position.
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
