using System.Collections.Generic;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Tabs;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Feed
{
    /// <summary>
    /// The feeds as tabs (global, local, following, in FeedsType order). It opens on the feed the
    /// parameters name, or else on the feed the user saw last. The live instance is kept in
    /// Instance so the activity loader can refresh its unread count.
    /// </summary>
    public class FeedsHomeViewModel : BaseViewModel, IMvxViewModel<FeedsHomeViewModel.Parameters>, IPageViewModel
    {
        private readonly IDeviceInfoPlugin _deviceInfo;
        private IReadOnlyList<Page> _pages;
        private int _pageIndex;

        public FeedsHomeViewModel(ICoreServices coreServices, IDeviceInfoPlugin deviceInfo)
            : base(coreServices)
        {
            _deviceInfo = deviceInfo;
            ViewName = Resources.Strings.Feed;
            Instance = this;
        }

        /// <summary>
        /// The feeds screen currently alive, or null.
        /// </summary>
        public static FeedsHomeViewModel Instance { get; private set; }

        public IReadOnlyList<Page> Pages
        {
            get => _pages;
            private set => SetProperty(ref _pages, value);
        }

        /// <summary>
        /// The open tab; changing it remembers the feed for next time.
        /// </summary>
        public int PageIndex
        {
            get => _pageIndex;
            set
            {
                if (SetProperty(ref _pageIndex, value))
                {
                    Preferences.LastOpenFeed = (FeedsType)value;
                }
            }
        }

        /// <summary>
        /// The number of unread activities (the app badge count).
        /// </summary>
        public int ActivityCount => _deviceInfo?.BadgeCount ?? 0;

        public void Prepare(Parameters parameter)
        {
            _pageIndex = (int)(parameter?.OpenOn ?? Preferences.LastOpenFeed);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Pages = new MvxObservableCollection<Page>
            {
                new Page<NewGlobalFeedViewModel>("Global", FeedsType.Global.ToString(), AliveToken),
                new Page<NewLocalFeedViewModel>("Local", FeedsType.Local.ToString(), AliveToken),
                new Page<NewFollowingFeedViewModel>("Following", FeedsType.Following.ToString(), AliveToken),
            };
            await RaisePropertyChanged(nameof(PageIndex));
        }

        /// <summary>
        /// Tells the view to show the current unread count.
        /// </summary>
        public Task RefreshActivityCount() => RaisePropertyChanged(nameof(ActivityCount));

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && Instance == this)
            {
                Instance = null;
            }

            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// OpenOn is optional; without it the last open feed is shown.
        /// </summary>
        public class Parameters
        {
            public FeedsType? OpenOn { get; set; }
        }
    }
}
