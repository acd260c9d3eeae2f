/*
 * Shows the view model's fish species in the FA list under a toolbar, and drives the species
 * search from a MaterialSearchView. PopulateChildViews finds the search view and registers this
 * fragment for its open, close and text callbacks before the base populates its views.
 * OnCreateOptionsMenu later hands the search view its menu item, so it has to run after
 * PopulateChildViews. Typed text goes to SearchAsync or SearchTextCleared, and resuming can stop
 * the current video.
 */
using Android.Views;
using Com.Miguelcatalan.Materialsearchview;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.FishSpecies;
using RenvaRex.Droid.Views.FAList;
using MvvmCross.Binding.BindingContext;

namespace RenvaRex.Droid.Views.FishSpecies
{
    /// <summary>
    /// Base fragment of the fish species lists: the FA list of the view model's species under a
    /// toolbar whose search item opens the search bar; typed text searches the species.
    /// </summary>
    public abstract class FishSpeciesBaseListView<T> : FAListFragment<FishSpeciesBaseListView<T>, T>,
                                                       MaterialSearchView.ISearchViewListener,
                                                       MaterialSearchView.IOnQueryTextListener
        where T : FishSpeciesBaseListViewModel
    {
        private readonly LazyResolve<IVideoPlaybackService> _videoPlaybackService = new LazyResolve<IVideoPlaybackService>();

        /// <summary>
        /// Set in PopulateChildViews; OnCreateOptionsMenu dereferences it, so the menu must be
        /// created after the views are populated.
        /// </summary>
        protected MaterialSearchView _materialSearchView;

        /// <summary>
        /// Whether showing the list stops the video that is playing.
        /// </summary>
        protected virtual bool StopVideoWhenDisplayed => true;

        protected override void PopulateChildViews(View view)
        {
            _materialSearchView = view.FindViewById<MaterialSearchView>(Resource.Id.materialSearch);
            _materialSearchView.SetOnSearchViewListener(this);
            _materialSearchView.SetOnQueryTextListener(this);

            base.PopulateChildViews(view);

            // CreateToolbar can return null, and the title is set only when a toolbar exists.
            var toolbar = CreateToolbar(view, "Toolbar_Img_Back", true);
            if (toolbar != null)
            {
                toolbar.Title = ViewModel.ViewName;
            }

            // Asking for an options menu makes Android call OnCreateOptionsMenu, which attaches
            // the search item to the search view.
            HasOptionsMenu = true;
        }

        protected override MvxFluentBindingDescriptionSet<FishSpeciesBaseListView<T>, T> CreateBindingSet()
        {
            var set = this.CreateBindingSet<FishSpeciesBaseListView<T>, T>();
            // Only ItemsSource is bound here; subclasses override CreateBindingSet to add more
            // bindings.
            set.Bind(_list).For(l => l.ItemsSource).To(vm => vm.Items);
            return set;
        }

        public override void OnResume()
        {
            base.OnResume();

            if (StopVideoWhenDisplayed)
            {
                // Runs on every resume, not only the first, so coming back to the list also stops
                // a video.
                _videoPlaybackService.Value.StopCurrentVideo();
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clearing first leaves only the items of the search menu, however many times the menu
            // is created.
            menu?.Clear();
            inflater.Inflate(Resource.Menu.search, menu);
            // Linking the menu item lets tapping the search icon open the search view.
            _materialSearchView.SetMenuItem(menu.FindItem(Resource.Id.search));
        }

        public virtual void OnSearchViewClosed()
        {
            // Closing the search bar restores the whole list, just as clearing the text does.
            ViewModel?.SearchTextCleared();
        }

        public virtual void OnSearchViewShown()
        {
        }

        /// <summary>
        /// Every change of the text searches; clearing it shows the whole list again.
        /// </summary>
        public virtual bool OnQueryTextChange(string p0)
        {
            if (string.IsNullOrEmpty(p0))
            {
                ViewModel?.SearchTextCleared();
            }
            else
            {
                // SearchAsync is started without being awaited, and the callback returns at once.
                ViewModel?.SearchAsync(p0);
            }

            return true;
        }

        public virtual bool OnQueryTextSubmit(string p0)
        {
            // Submitting runs the same search as typing.
            return OnQueryTextChange(p0);
        }

        public virtual void OnSubmitButtonClicked()
        {
        }
    }
}
