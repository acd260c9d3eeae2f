using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using RenvaRex.Core.Utilities.Tabs;
using Java.Lang;
using MvvmCross;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Views;

namespace RenvaRex.Droid.Views.Adapters
{
    /// <summary>
    /// Pager adapter over tab pages: each page is shown by the fragment that MvvmCross's views
    /// container maps its view model type to, created once per position and kept, with the page's
    /// view model. The tab titles are the pages' titles.
    /// </summary>
    public class MvxCustomCachingFragmentStatePagerAdapter : FragmentStatePagerAdapter
    {
        private readonly Dictionary<int, Fragment> _fragments = new Dictionary<int, Fragment>();

        public MvxCustomCachingFragmentStatePagerAdapter(Context context, FragmentManager fragmentManager, IEnumerable<Page> pages)
            : base(fragmentManager)
        {
            Pages = pages?.ToList() ?? new List<Page>();
        }

        public IReadOnlyList<Page> Pages { get; }

        /// <summary>
        /// Milliseconds a new page's bindings wait for its view model; 0 binds at once.
        /// </summary>
        public int InitialBindingDelay { get; set; }

        public override int Count => Pages.Count;

        public override Fragment GetItem(int position)
        {
            lock (_fragments)
            {
                if (_fragments.TryGetValue(position, out var cached))
                {
                    return cached;
                }

                var page = Pages[position];
                var fragmentType = Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(page.ViewModelType);
                var fragment = (MvxFragment)Activator.CreateInstance(fragmentType);
                var viewModel = page.ViewModel;
                fragment.ViewModel = viewModel;
                if (InitialBindingDelay > 0)
                {
                    fragment.BindingContext.DataContext = null;
                    new Handler(Looper.MainLooper).PostDelayed(() => fragment.BindingContext.DataContext = viewModel, InitialBindingDelay);
                }

                _fragments.Add(position, fragment);
                return fragment;
            }
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(Pages[position].Title?.ToString() ?? string.Empty);
        }
    }
}
