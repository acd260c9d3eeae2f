/*
 * Hosts a set of view-model pages in a ViewPager with matching tabs, for fragments whose view
 * model exposes Pages and PageIndex. The Pages property is bound to the view model, and each
 * non-null value rebuilds the adapter and tabs through SetupTabs. If Pages arrives before the view
 * has been populated, setup is deferred with a flag and run once PopulateChildViews has found the
 * pager and tab layout. Each tab selection is reported to the log service.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using MvvmCross.Binding.BindingContext;
using Google.Android.Material.Tabs;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Locations;
using RenvaRex.Core.Services;
using RenvaRex.Droid.Views.Adapters;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.Utilities.Tabs;

namespace RenvaRex.Droid.Views
{
	public abstract class BasePagesFragment<M> : BaseFragment<M>, View.IOnClickListener, TabLayout.IOnTabSelectedListener
	where M : BaseViewModel, IPageViewModel
	{
		protected ViewPager _viewPager;
		protected TabLayout _tabs;
		protected int _initialBindingDelay;
        bool _setUITabsPending;

		protected int _tabIndex;
		public int TabIndex
		{
			get { return _tabIndex; }
			set
			{
				// The pager is moved only when the index actually changes and a pager exists;
				// otherwise the value is just stored.
				if (_tabIndex != value)
				{
					_tabIndex = value;

					if (_viewPager != null && _viewPager.CurrentItem != _tabIndex)
					{
						_viewPager.CurrentItem = _tabIndex;
					}
				}
			}
		}

		protected IReadOnlyList<Page> _pages;
		public IReadOnlyList<Page> Pages
		{
			get { return _pages; }
			set
			{
				_pages = value;
				// A null list is stored but leaves the existing adapter and tabs untouched.
				if (value != null)
				{
					SetupTabs();
				}
			}
		}

		protected MvxCustomCachingFragmentStatePagerAdapter _viewPagerAdapter;

		protected virtual void SetupTabs()
		{
			if (_viewPager != null)
			{
				_viewPagerAdapter = CreatePagerAdapter();
                _viewPagerAdapter.InitialBindingDelay = _initialBindingDelay;
				_viewPager.OffscreenPageLimit = 1;
				_viewPager.Adapter = _viewPagerAdapter;

				_tabs.SetupWithViewPager(_viewPager);
				_tabs.AddOnTabSelectedListener(this);
				// With more than three pages the tabs scroll (for example, 4 pages), while 3 or
				// fewer share the width.
				_tabs.TabMode = _pages.Count > 3 ? TabLayout.ModeScrollable : TabLayout.ModeFixed;

				// The starting page comes from the view model's PageIndex, not from TabIndex.
				_viewPager.CurrentItem = ViewModel.PageIndex;
            }
			else
			{
				_setUITabsPending = true;
			}
		}

		protected virtual MvxCustomCachingFragmentStatePagerAdapter CreatePagerAdapter()
		{
			return new MvxCustomCachingFragmentStatePagerAdapter(Activity, ChildFragmentManager, _pages);
		}

        protected readonly LazyResolve<ILog> _log = new LazyResolve<ILog>();

		protected override void PopulateChildViews(View view)
		{
			base.PopulateChildViews(view);

			_viewPager = view.FindViewById<ViewPager>(Resource.Id.contentsViewPager);
			_tabs = view.FindViewById<TabLayout>(Resource.Id.contentsTabs);

			// Runs setup that was deferred because Pages arrived before the views were looked up.
			if (_setUITabsPending)
			{
				SetupTabs();

                _setUITabsPending = false;
            }

            // The binding is applied after the views are found, so a Pages value it sets can reach
            // the pager directly.
            var set = this.CreateBindingSet<BasePagesFragment<M>, M>();
            set.Bind(this).For(b => b.Pages).To(vm => vm.Pages);
            set.Apply();
        }

		public virtual void OnTabSelected(TabLayout.Tab tab)
		{
			_log.Value.TrackNavigation(Pages, tab.Position, false);
        }

		public virtual void OnTabReselected(TabLayout.Tab tab) { }

		public virtual void OnTabUnselected(TabLayout.Tab tab) { }
	}
}
