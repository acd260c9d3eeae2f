/*
 * Base activity for detail screens that pair a collapsing app bar with paged tabs. OnCreate finds
 * the toolbar, listens to app bar offsets, hides the collapsing layout's own title, and then binds
 * two view-model interactions. One interaction collapses the app bar; the other switches the pager
 * to a given page. While the bar scrolls, the toolbar shows the view model's ViewName once the
 * remaining height drops to 100 dp or less, and clears it when the height rises back above that.
 * Selecting any tab except the first collapses the bar and shows the title.
 */
using Android.Graphics;
using Android.OS;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Utilities.Extensions;
using Google.Android.Material.AppBar;
using MvvmCross.WeakSubscription;
using System;
using RenvaRex.Core.Utilities.Tabs;
using MvvmCross.ViewModels;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;

namespace RenvaRex.Droid.Views
{
    public abstract class BaseDetailsView<V, M> : BasePagesView<V, M>, AppBarLayout.IOnOffsetChangedListener
        where V : MvxActivity
        where M : BaseDetailsViewModel
    {
        /// <summary>
        /// -1 marks "not yet measured". The value is read from the first offset callback and then
        /// reused, so later changes to the app bar's range are not picked up.
        /// </summary>
        private int _scrollRange = -1;
        /// <summary>
        /// Keeps the title from being reassigned and the bar invalidated on every offset callback;
        /// work happens only when the threshold is crossed.
        /// </summary>
        private bool _isToolbarShowing = false;
        protected AppBarLayout _appBar;
        private Toolbar _toolbar;
        /// <summary>
        /// Given in dp and converted to pixels by Dp2Pixel at each comparison.
        /// </summary>
        private const int TITLE_DISAPPEAR_THRESHOLD = 100;

        private IDisposable _subscriptionMoveToTopInteraction;
        private IMvxInteraction _moveToTopInteraction;
        private IDisposable _subscriptionChangeTabInteraction;
        private IMvxInteraction<Page> _changeTabInteraction;

        public IMvxInteraction<Page> ChangeTabInteraction
        {
            get
            {
                return _changeTabInteraction;
            }
            set
            {
                // The old subscription is disposed before replacing it, so a previous interaction
                // can no longer switch tabs. The token is kept in a field because a weak
                // subscription lives only as long as its token.
                _subscriptionChangeTabInteraction?.Dispose();
                _changeTabInteraction = value;
                _subscriptionChangeTabInteraction = _changeTabInteraction?.WeakSubscribe(ChangeTab);
            }
        }

        public IMvxInteraction MoveToTopInteraction
        {
            get
            {
                return _moveToTopInteraction;
            }
            set
            {
                // Same pattern as ChangeTabInteraction: drop the old subscription, then keep the
                // new token alive in a field.
                _subscriptionMoveToTopInteraction?.Dispose();
                _moveToTopInteraction = value;
                _subscriptionMoveToTopInteraction = _moveToTopInteraction?.WeakSubscribe(MoveToTop);
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            CreateToolbar("Toolbar_Img_Back", true);
            SetupAppBarIfExist();
            SetupCollapsingToolbarIfExists();
            // Runs after the toolbar and app bar are set up, so interaction requests can act on
            // them. Overrides that skip base.Bind lose both interaction bindings.
            Bind();
        }
        protected virtual void Bind()
        {
            var set = this.CreateBindingSet<BaseDetailsView<V, M>, M>();

            set.Bind(this).For(v => v.MoveToTopInteraction).To(vm => vm.MoveToTopInteraction);

            set.Bind(this).For(v => v.ChangeTabInteraction).To(vm => vm.ChangeTabInteraction);

            set.Apply();
        }

        private void SetupAppBarIfExist()
        {
            _appBar = FindViewById<AppBarLayout>(Resource.Id.appbar);
            _appBar?.AddOnOffsetChangedListener(this);
        }

        private void SetupCollapsingToolbarIfExists()
        {
            var collapsingToolbar = FindViewById<Google.Android.Material.AppBar.CollapsingToolbarLayout>(Resource.Id.collapsingToolbar);
            if (collapsingToolbar != null)
            {
                collapsingToolbar.TitleEnabled = false;
                collapsingToolbar.SetExpandedTitleColor(ContextCompat.GetColor(this, Android.Resource.Color.Transparent));
            }
        }


        public void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset)
        {
            if (_scrollRange == -1)
            {
                _scrollRange = appBarLayout.TotalScrollRange;
            }

            // verticalOffset is 0 when the bar is fully expanded and reaches minus the scroll
            // range when it is collapsed. For example, a range of 600 px and an offset of -550
            // leave 50 px. With a 100 dp threshold at density 2 (200 px), the title is shown.
            var totalRange = _scrollRange + verticalOffset;

            if (!_isToolbarShowing && totalRange <= TITLE_DISAPPEAR_THRESHOLD.Dp2Pixel())
            {
                this._toolbar.Title = ViewModel.ViewName;
                appBarLayout.Invalidate();
                _isToolbarShowing = true;
                return;
            }

            if (_isToolbarShowing && totalRange > TITLE_DISAPPEAR_THRESHOLD.Dp2Pixel())
            {
                this._toolbar.Title = string.Empty;
                appBarLayout.Invalidate();
                _isToolbarShowing = false;
            }
        }

        public override void OnTabSelected(Google.Android.Material.Tabs.TabLayout.Tab tab)
        {
            base.OnTabSelected(tab);
            // The first tab leaves the app bar as the user left it.
            if (tab.Position == 0)
            {
                return;
            }
            _appBar?.SetExpanded(false);
            if (_toolbar != null)
            {
                _toolbar.Title = ViewModel.ViewName;
                // Setting the flag here means the offset callbacks caused by the collapse do not
                // set the title again.
                _isToolbarShowing = true;
            }
        }

        void ChangeTab(object sender, MvxValueEventArgs<Page> e)
        {
            // A null Pages list resolves to index 0, the first page. A page that is not in the
            // list gives -1 and is ignored.
            var index = Pages?.IndexOf(e.Value) ?? 0;

            if (index >= 0)
            {
                _viewPager.CurrentItem = index;
            }
        }

        void MoveToTop(object sender, EventArgs e)
        {
            // Collapses the app bar so the area below it moves up to the top of the screen.
            _appBar?.SetExpanded(false);
        }
    }
}
