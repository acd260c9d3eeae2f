/*
 * Pager adapter that builds each page fragment lazily from a list of descriptions, each giving a
 * title, a fragment type and a view model. Created fragments are cached by position, so repeated
 * requests return the same instance. Page titles come straight from the descriptions.
 */
using Android.Content;
using AndroidX.Fragment.App;
using Java.Lang;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Droid.Views.CustomMvx
{
    public class MvxViewPagerFragmentAdapter : FragmentPagerAdapter
    {
        /// <summary>
        /// Position-to-fragment cache; GetItem locks on it while checking and adding.
        /// </summary>
        private Dictionary<int, Fragment> _fragments = new Dictionary<int, Fragment>();

        public MvxViewPagerFragmentAdapter(
            Context context,
            FragmentManager fragmentManager,
            IEnumerable<FragmentInfo> fragments)
            : base(fragmentManager)
        {
            Fragments = fragments;
        }

        public IEnumerable<FragmentInfo> Fragments { get; private set; }

        /// <summary>
        /// Enumerates Fragments on every call, because it is held only as an IEnumerable.
        /// </summary>
        public override int Count => Fragments.Count();

        public override Fragment GetItem(int position)
        {
            lock (_fragments)
            {
                if (_fragments.ContainsKey(position))
                    return _fragments[position];

                var fragmentInfo = Fragments.ElementAt(position);
                // The type needs a public parameterless constructor and must derive from
                // MvxFragment, or the cast throws.
                var fragment = (MvxFragment)Activator.CreateInstance(fragmentInfo.FragmentType);
                fragment.DataContext = fragmentInfo.ViewModel;
                _fragments.Add(position, fragment);

                return fragment;
            }
        }
        
        public override ICharSequence GetPageTitleFormatted(int p0)
        {
            return new Java.Lang.String(Fragments.ElementAt(p0).Title);
        }

        public class FragmentInfo
        {
            public string Title { get; set; }
            public System.Type FragmentType { get; set; }
            public IMvxViewModel ViewModel { get; set; }
        }
    }
}
