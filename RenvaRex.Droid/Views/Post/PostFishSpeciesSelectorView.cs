/*
 * Fish species selection screen for a post, built on the shared species list view with a search
 * bar. When the view model has images, the list uses the header adapter, so the images sit above
 * the species. Bottom padding is recalculated on each change of Items so the header can scroll
 * off. Search mode, entered and left through the search view, decides whether scrolling to the top
 * skips the header. A query change makes later changes of Items scroll to the top until the first
 * item is no longer a placeholder. The menu action and the search submit button both run
 * ContinueCommand when it can execute.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using RenvaRex.Core;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Droid.Controls.FAList.Adapters;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Utilities.Extensions;
using RenvaRex.Droid.Views.FishSpecies;
using RenvaRex.Droid.Views.Post.Adapters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Collections.Specialized;
using System.Linq;
using Android.Content;
using Android.Util;
using LinearLayoutManager = AndroidX.RecyclerView.Widget.LinearLayoutManager;
using Object = Java.Lang.Object;

namespace RenvaRex.Droid.Views.Post
{
    [MvxFragmentPresentation(
        AddToBackStack = true,
        ActivityHostViewModelType = typeof(NavigationContainerViewModel))]
    public class PostFishSpeciesSelectorView : FishSpeciesBaseListView<PostFishSpeciesSelectorViewModel>
    {
        private bool _isSearchMode;
        private bool _shouldScrollToTop;
        private int _listBottomPadding;

        public override int BackIconResId => ViewModel.IsPickerMode
            ? Resource.Drawable.ic_back_arrow
            : base.BackIconResId;
        protected override bool StopVideoWhenDisplayed => false;

        private PostFishSpeciesSelectorAdapter PostFishSpeciesSelectorAdapter => _adapter as PostFishSpeciesSelectorAdapter;

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            menu?.Clear();

            // Both menu resources must contain the search item, which is tied to the search view.
            if (ViewModel.IsPickerMode)
            {
                inflater.Inflate(Resource.Menu.search_done, menu);
            }
            else
            {
                inflater.Inflate(Resource.Menu.search, menu);
            }

            var item = menu.FindItem(Resource.Id.search);
            _materialSearchView.SetMenuItem(item);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var txtSearch = _materialSearchView.FindViewById<Android.Widget.EditText>(Resource.Id.searchTextView);
            txtSearch.Hint = RenvaRex.Core.Resources.Strings.SearchBySpecies;
            _materialSearchView.SetUseSubmitButton(true);

            // In editing mode the toolbar, and from API 21 also the status bar, get a dark grey
            // (24, 24, 24) background.
            if (ViewModel.IsEditing)
            {
                var backgroundColor = new Color(24, 24, 24);

                var toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
                toolbar.SetBackgroundColor(backgroundColor);

                if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                {
                    Activity.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                    Activity.Window.SetStatusBarColor(backgroundColor);
                }
            }

            return view;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any options item runs ContinueCommand when it can execute; only otherwise is the
            // item passed to the base.
            if (ViewModel.ContinueCommand?.CanExecute() == true)
            {
                ViewModel.ContinueCommand?.Execute();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Closing search scrolls to the very top, header included.
        /// </summary>
        public override void OnSearchViewClosed()
        {
            base.OnSearchViewClosed();
            _isSearchMode = false;
            (_list.GetLayoutManager() as LinearLayoutManager).ScrollToPositionWithOffset(0, 0);
        }

        /// <summary>
        /// With the header adapter, showing search scrolls to position 1, so the first species
        /// rather than the header is at the top.
        /// </summary>
        public override void OnSearchViewShown()
        {
            base.OnSearchViewShown();
            _isSearchMode = true;
            (_list.GetLayoutManager() as LinearLayoutManager).ScrollToPositionWithOffset(PostFishSpeciesSelectorAdapter != null ? 1 : 0, 0);
        }

        public override bool OnQueryTextChange(string p0)
        {
            // Marks that changes of Items should scroll the list back to the top.
            _shouldScrollToTop = true;
            return base.OnQueryTextChange(p0);
        }

        public override void OnSubmitButtonClicked()
        {
            if (ViewModel.ContinueCommand?.CanExecute() == true)
            {
                ViewModel.ContinueCommand?.Execute();
            }
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // Changes of Items drive the padding and scroll handling below.
            ViewModel.Items.CollectionChanged += Items_CollectionChanged;

            var set = this.CreateBindingSet<PostFishSpeciesSelectorView, PostFishSpeciesSelectorViewModel>();
            // PostFishSpeciesSelectorAdapter is null when the plain adapter was chosen.
            set.Bind(PostFishSpeciesSelectorAdapter).For(c => c.Images).To(vm => vm.Images);
            set.Apply();
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetListBottomPadding();

            // While the first item is still a placeholder the flag stays set, so the scroll
            // repeats when the real results replace it.
            if (_shouldScrollToTop)
            {
                if (!(ViewModel.Items?.FirstOrDefault() is FAListPlaceholderItem))
                {
                    _shouldScrollToTop = false;
                }
                (_list.GetLayoutManager() as LinearLayoutManager).ScrollToPositionWithOffset(_isSearchMode && PostFishSpeciesSelectorAdapter != null ? 1 : 0, 0);
            }
        }

        /// <summary>
        /// The header adapter is used only when the view model already has at least one image at
        /// creation; both adapters share the same small-image style with the fish outline
        /// placeholder.
        /// </summary>
        protected override FAListAdapter CreateAdapter()
        {
            if (ViewModel.Images?.Any() == true)
            {
                return new PostFishSpeciesSelectorAdapter(this.BindingContext, new FAListItemViewHolderStyle
                {
                    ImageStyle = Core.ViewModels.FAList.ImageStyle.Small,
                    NoImagePlaceholderResId = Resource.Drawable.fish_outline,
                    CommandStyle = Controls.FAList.Utils.CommandStyle.Clear
                });
            }

            return new FAListAdapter(this.BindingContext, new FAListItemViewHolderStyle
            {
                ImageStyle = Core.ViewModels.FAList.ImageStyle.Small,
                NoImagePlaceholderResId = Resource.Drawable.fish_outline,
                CommandStyle = Controls.FAList.Utils.CommandStyle.Clear
            });
        }

        protected override int GetViewResourceId() => Resource.Layout.fragment_post_fish_species_selector;

        /// <summary>
        /// Once something is selected during a search, the soft keyboard is hidden before the base
        /// toggle handling.
        /// </summary>
        protected override void OnToggleSelected(object sender, System.EventArgs e)
        {
            if (ViewModel.SelectedItems?.Any() == true && _isSearchMode)
                View.HideSoftKeyboard();

            base.OnToggleSelected(sender, e);
        }

        /// <summary>
        /// Pads the bottom of the list so its content is at least the header's estimated height
        /// plus the view height, letting the header scroll fully out of sight.
        /// </summary>
        private void SetListBottomPadding()
        {
            try
            {
                if (View != null && ViewModel.Images != null)
                {
                    // Nothing changes while Items is empty.
                    if (ViewModel?.Items?.Any() != true)
                    {
                        return;
                    }

                    if (!ViewModel.Images.Any())
                    {
                        _listBottomPadding = 0;
                    }
                    else
                    {
                        // Header height is estimated as three quarters of the view width, and each
                        // row as 70 dp.
                        int collageHeight = (int) (View.Width * 0.75);
                        int itemHeight = 70.Dp2Pixel();
                        int itemHeightTotal = ViewModel.Items.Count() * itemHeight;
                        int listHeight = itemHeightTotal + collageHeight;
                        int screenHeight = View.Height;

                        // The header terms cancel, leaving the row total minus the view height.
                        // E.g. a 1600 px view with 10 rows of 140 px gives 1400 - 1600 = -200, so
                        // 200 px of padding; with 12 rows the rows already overflow and the
                        // padding is 0.
                        int paddingHeight = listHeight - screenHeight - collageHeight;

                        if (paddingHeight < 0)
                        {
                            _listBottomPadding = -paddingHeight;
                        }
                        else
                        {
                            _listBottomPadding = 0;
                        }

                        // Padding is only set when it differs; left, top and right are set to 0.
                        if (_list.PaddingBottom != _listBottomPadding)
                            _list.SetPadding(0, 0, 0, _listBottomPadding);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged and not rethrown, so a failure leaves the previous padding in
                // place.
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
    }
}
