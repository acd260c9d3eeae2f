using System.Collections.Generic;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Tabs;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.MyProfile
{
    /// <summary>
    /// The user's own profile screen: the profile editing tab and the preferences (video settings)
    /// tab. The navigation parameter is the tab to open (0 about, 1 preferences, 2 social); an
    /// index with no tab opens the first one.
    /// </summary>
    public class MyProfileHomeViewModel : BaseViewModel, IMvxViewModel<int>, IPageViewModel
    {
        private IReadOnlyList<Page> _pages;
        private int _pageIndex;
        private int _requestedTab;

        public MyProfileHomeViewModel(ICoreServices coreServices)
            : base(coreServices)
        {
            ViewName = "My Profile";
        }

        public IReadOnlyList<Page> Pages
        {
            get => _pages;
            private set => SetProperty(ref _pages, value);
        }

        public int PageIndex
        {
            get => _pageIndex;
            set => SetProperty(ref _pageIndex, value);
        }

        public void Prepare(int parameter)
        {
            _requestedTab = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Pages = new MvxObservableCollection<Page>
            {
                new Page<EditProfileTabViewModel>("About", "about", AliveToken),
                new Page<VideoSettingsViewModel>(Strings.Preferences, "preferences", AliveToken),
            };
            PageIndex = _requestedTab >= 0 && _requestedTab < Pages.Count ? _requestedTab : 0;
        }
    }
}
