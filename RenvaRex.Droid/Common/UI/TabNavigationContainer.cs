/*
 * Builds the content of one TabHost tab: a LinearLayout with a generated id, into which a
 * FragmentContainer holding the tab's fragments and view model is placed. CreateTabContent must
 * run first, because the fragment manager, the view id and back stack forwarding all depend on the
 * container it creates. After that, the tab answers queries about its topmost fragment and its
 * fullscreen needs through the container's child fragment manager. SimulateAppearance replays view
 * model appearance or disappearance calls through the fragment tree.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.Fragment.App;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Common.CustomMvx;
using RenvaRex.Droid.Fragments;
using RenvaRex.Droid.Utilities;
using RenvaRex.Droid.Views;
using Java.Lang;
using Java.Util;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace RenvaRex.Droid.Common.UI
{
    public class TabNavigationContainer<THostViewModel, TFragment, TViewModel> : Java.Lang.Object, Android.Widget.TabHost.ITabContentFactory, ITabFragmentNavigation, IFullscreenSupport
        where THostViewModel : BaseViewModel
        where TFragment : MvxFragment<TViewModel>, new()
        where TViewModel : BaseViewModel
    {
        private readonly BaseTabView<THostViewModel> _tabView;
        private readonly TViewModel _viewModel;
        private LinearLayout _container;
        private FragmentContainer<TFragment, TViewModel> _fragmentContainer;

        /// <summary>
        /// Type of ViewModel for the root of this tab
        /// </summary>
        public Type ViewModelType => typeof(TViewModel);

        public TabNavigationContainer(BaseTabView<THostViewModel> tabView)
            : this(tabView, default(TViewModel))
        {
            
        }

        public TabNavigationContainer(BaseTabView<THostViewModel> tabView, TViewModel viewModel)
        {
            _tabView = tabView;
            _viewModel = viewModel;
        }

        public Android.Views.View CreateTabContent(string tag)
        {
            _container = new LinearLayout(_tabView.BaseContext);
            // GenerateViewId exists from API 17 on; older versions fall back to ViewIdGenerator.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 17)
            {
                _container.Id = Android.Views.View.GenerateViewId();
            }
            else
            {
                _container.Id = ViewIdGenerator.GenerateViewId();
            }

            //Add fragment container
            _fragmentContainer = new FragmentContainer<TFragment, TViewModel>(_tabView.BaseContext, _viewModel);
            // This adds only the handlers attached to this container's BackStackChanged at this
            // moment. Handlers added later are not forwarded, so subscribe before the tab content
            // is created.
            _fragmentContainer.BackStackChanged += BackStackChanged;
            var trans = _tabView.SupportFragmentManager.BeginTransaction();
            trans.Replace(_container.Id, _fragmentContainer, "");
            // The commit is asynchronous and tolerates already-saved state. The fragment is
            // therefore added later, and the transaction can be lost if state is restored.
            trans.CommitAllowingStateLoss();

            return _container;
        }

        public bool CaresAboutFullscreen
        {
            get
            {
                IFullscreenSupport fullscreenSupport = _fragmentContainer;
                if (_fragmentContainer?.IsAdded == true)
                {
                    // Picks the last child fragment that supports fullscreen and is an
                    // IReorderedFragment that is not closing. Other fragments compare null to
                    // false and are skipped. For example, A closing, B open and C closing yield B.
                    // No match, or no fragment list, yields false.
                    fullscreenSupport = CurrentFragmentManager.Fragments?.OfType<IFullscreenSupport>()
                        .LastOrDefault(c => (c as IReorderedFragment)?.IsClosing == false);
                }
                return fullscreenSupport != null && fullscreenSupport.CaresAboutFullscreen;
            }
        }

        /// <summary>
        /// Dereferences the fragment container without a null check, so reading this property or
        /// ViewId before CreateTabContent throws.
        /// </summary>
        public FragmentManager CurrentFragmentManager => _fragmentContainer.ChildFragmentManager;

        /// <summary>
        /// This is the id of the fragment container's own view, not of the LinearLayout, and it is
        /// available only once that fragment has created its view.
        /// </summary>
        public int ViewId => _fragmentContainer.View.Id;

        public event EventHandler BackStackChanged;

        public void ShowRoot()
        {
            _fragmentContainer?.ShowRootFragment();
        }

        public MvxFragment Top => _fragmentContainer?.IsAdded == true ? _fragmentContainer.Top : null;

        public void SimulateAppearance(bool appearing)
        {
            var frag = Top;

            if (frag != null)
            {
                // Setting UserVisibleHint alone does not take the fragment through its lifecycle,
                // so the view model appearance calls are made here as well.
                SimulateAppearance(appearing, frag);
                frag.UserVisibleHint = appearing;
            } 
        }

        private void SimulateAppearance(bool appearing, MvxFragment frag)
        {
            // Fragments that are not yet added are skipped together with their children.
            if (frag.IsAdded == false)
                return;
            if (appearing)
            {
                frag.ViewModel.ViewAppearing();
                frag.ViewModel.ViewAppeared();

            }
            else
            {
                frag.ViewModel.ViewDisappearing();
                frag.ViewModel.ViewDisappeared();
            }

            if (frag.ChildFragmentManager?.Fragments != null)
            {
                // Recurses depth first, parent before children, so every nested MvxFragment
                // receives the same calls. Only the top fragment's UserVisibleHint is changed.
                foreach (var cfrag in frag.ChildFragmentManager.Fragments.OfType<MvxFragment>())
                {
                    SimulateAppearance(appearing, cfrag);
                }
            }
        }


    }
}
