using System.Collections.Generic;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.Home.Feed;
using RenvaRex.Core.ViewModels.Home.More;
using RenvaRex.Core.ViewModels.Maps;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home
{
    /// <summary>
    /// The main screen after sign-in: the feeds, the map and the more menu as tabs, tagged with
    /// their HomeTab names. It opens on the feeds and refreshes the own account (its membership
    /// levels) in the background, after a sign-in as after a signed-in start.
    /// </summary>
    public class HomeViewModel : BaseViewModel, IPageViewModel
    {
        private IReadOnlyList<Page> _pages;
        private int _pageIndex;
        private readonly IAccountRefresherService _accountRefresherService;

        public HomeViewModel(ICoreServices coreServices, IAccountRefresherService accountRefresherService)
            : base(coreServices)
        {
            _accountRefresherService = accountRefresherService;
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

        public override async Task Initialize()
        {
            await base.Initialize();

            Pages = new MvxObservableCollection<Page>
            {
                new Page<FeedsHomeViewModel, FeedsHomeViewModel.Parameters>(Resources.Strings.Feed, HomeTab.Feed.ToString(), AliveToken, new FeedsHomeViewModel.Parameters()),
                new Page<DiscoverMapViewModel>("Map", HomeTab.Map.ToString(), AliveToken),
                new Page<MoreViewModel>("More", HomeTab.More.ToString(), AliveToken),
            };
            _accountRefresherService.RefreshAccountAsync(AliveToken).FireAndForget();
        }
    }
}
