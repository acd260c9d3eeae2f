/*
 * Fragment that hosts a stack of child fragments, rooted in a TFragment bound to a TViewModel.
 * OnCreateView builds an empty full-size LinearLayout with a fresh id. OnViewCreated then places
 * the root fragment into that layout through the child fragment manager and forwards its
 * back-stack changes to BackStackChanged. ShowRootFragment pops the stack back down to the root,
 * and Top reports the last child fragment.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using RenvaRex.Core;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Utilities;
using Google.Android.Material.AppBar;
using MvvmCross;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace RenvaRex.Droid.Common.UI
{
    public class FragmentContainer<TFragment, TViewModel> : Fragment, IFullscreenSupport
        where TFragment : MvxFragment<TViewModel>, new()
        where TViewModel : BaseViewModel
    {
        /// <summary>
        /// True only when the root fragment implements IFullscreenSupport and reports true;
        /// otherwise the null-conditional result is compared to true, which gives false.
        /// </summary>
        public bool CaresAboutFullscreen => (_rootFragment as IFullscreenSupport)?.CaresAboutFullscreen == true;

        /// <summary>
        /// Null when there are no child fragments or the last one is not an MvxFragment.
        /// </summary>
        public MvxFragment Top => ChildFragmentManager.Fragments?.LastOrDefault() as MvxFragment;

        public event EventHandler BackStackChanged;

        TFragment _rootFragment = new TFragment();
        TViewModel _rootViewModel;
        Context _context;

        /// <summary>
        /// With this constructor, context and view model stay null, so the inflater's context and
        /// an IoC-built view model are used instead.
        /// </summary>
        public FragmentContainer()
        {
        }

        public FragmentContainer(Context context, TViewModel rootViewModel)
        {
            _context = context;
            _rootViewModel = rootViewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            LinearLayout baseView = new LinearLayout(_context ?? inflater.Context)
            {
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            };
            // View.GenerateViewId exists only from API 17, so older versions use ViewIdGenerator.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 17)
            {
                // The id is needed because OnViewCreated replaces the root fragment into view.Id.
                baseView.Id = View.GenerateViewId();
            }
            else
            {
                baseView.Id = ViewIdGenerator.GenerateViewId();
            }
            return baseView;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The view model passed to the constructor is used first; without one, a new
            // TViewModel is constructed through IoC.
            _rootFragment.ViewModel = _rootViewModel ?? Mvx.IoCProvider.IoCConstruct<TViewModel>();
            _rootFragment.DataContext = _rootFragment.ViewModel;
            // This adds the delegate the event holds at this moment, so handlers subscribed
            // afterwards are not forwarded.
            ChildFragmentManager.BackStackChanged += BackStackChanged;
            FragmentTransaction transaction = ChildFragmentManager.BeginTransaction();
            // The root sits on the back stack, so the fragment count includes it, and
            // ShowRootFragment pops one fewer than that count.
            transaction.AddToBackStack("");
            transaction.Replace(view.Id, _rootFragment, "");
            // Lets the commit go ahead even after the host's state has been saved.
            transaction.CommitAllowingStateLoss();
        }

        public void ShowRootFragment()
        {
            try
            {
                // Null entries are dropped first so the count below covers only real fragments.
                var fragmentsForDeletion = ChildFragmentManager.Fragments
                    .Where(frg => frg == null);
                foreach (Fragment frg in fragmentsForDeletion)
                {
                    ChildFragmentManager.Fragments.Remove(frg);
                }
                var fragmentsCount = ChildFragmentManager.Fragments.Count;
                // With 3 fragments it pops twice, leaving only the root.
                for (var i = 0; i < fragmentsCount - 1; i++)
                {
                    ChildFragmentManager.PopBackStack();
                }
            }
            catch (Java.Lang.IllegalStateException ex)
            {
                // Only IllegalStateException is logged and swallowed here; any other exception
                // propagates to the caller.
                RenvaRexLogger.Instance.Exception(ex, null);
            }
        }
    }
}
