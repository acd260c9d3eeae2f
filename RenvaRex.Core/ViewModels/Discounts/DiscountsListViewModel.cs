/*
 * Fills one list of discounts, either offers or the user's coupons, depending on the list type
 * given to Prepare. Initialize and refresh both run LoadAsync, which fetches the chosen list, puts
 * the builder's header items before the built discount rows and hands the combined list to Items
 * in one call. Selecting a row with an id opens DiscountDetailsViewModel for that discount.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Discounts;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Discounts;
using RenvaRex.Core.ViewModels.Discounts.Data;
using RenvaRex.Core.ViewModels.Discounts.Helpers;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Discounts
{
    /// <summary>
    /// One tab of the industry discounts screen: the offers on Discover, the user's redeemed
    /// coupons on My Discounts. Tapping a discount opens its details.
    /// </summary>
    public class DiscountsListViewModel : BaseViewModel, IMvxViewModel<DiscountsListViewModel.Parameters>
    {
        private readonly IDiscountsService _discountsService;
        private readonly IDiscountListItemsBuilder _listItemsBuilder;
        private DiscountListType _listType;
        private bool _isLoading;

        public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem>();

        public bool IsLoading
        {
            get => _isLoading;
            private set => SetProperty(ref _isLoading, value);
        }

        public IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }

        public DiscountsListViewModel(
            ICoreServices coreServices,
            IDiscountsService discountsService,
            IDiscountListItemsBuilder listItemsBuilder)
            : base(coreServices)
        {
            _discountsService = discountsService;
            _listItemsBuilder = listItemsBuilder;

            ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(ItemSelectedAsync);
            ShouldTrackScreenView = true;
        }

        public void Prepare(Parameters parameter)
        {
            _listType = parameter.ListType;
            // The caller names the view for tracking, so each tab can be told apart.
            ViewNameForScreenTracking = parameter.ViewNameForScreenTracking;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await ExecuteProtected(LoadAsync);
        }

        /// <summary>
        /// A refresh reloads the full list rather than appending to it.
        /// </summary>
        protected override Task RefreshAsync() => ExecuteProtected(LoadAsync);

        private async Task LoadAsync()
        {
            try
            {
                // The finally block clears IsLoading even when a service call throws, so it does
                // not stay true after a failed load.
                IsLoading = true;
                // Offer reads the offers; any other value, which here is Coupon, reads the user's
                // coupons.
                IReadOnlyList<DiscountModel> discounts = _listType == DiscountListType.Offer
                    ? await _discountsService.GetOffers(AliveToken)
                    : await _discountsService.GetCoupon(AliveToken);
                // A null response is treated as an empty list.
                discounts ??= new List<DiscountModel>();

                // The header builder is told whether any discounts exist; with zero coupons it
                // gets false, and the result holds only its header items.
                var items = _listItemsBuilder.BuildHeaderItems(_listType, discounts.Count > 0)
                    .Concat(_listItemsBuilder.BuildItems(discounts))
                    .ToList();

                await Items.SwitchToAsync(items, AliveToken);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private Task ItemSelectedAsync(IListItem item)
            => ExecuteProtected(async () =>
            {
                // Only IDiscountListItem rows with a non-empty id open details; any other selected
                // item does nothing.
                if (item is not IDiscountListItem discount || string.IsNullOrEmpty(discount.Id))
                {
                    return;
                }

                await NavigationService.Navigate<DiscountDetailsViewModel, DiscountDetailsViewModel.Parameters>(new DiscountDetailsViewModel.Parameters
                {
                    DiscountId = discount.Id
                });
            });

        /// <summary>
        /// Offer lists the discounts on offer; Coupon lists those the user has redeemed.
        /// </summary>
        public enum DiscountListType
        {
            Offer,
            Coupon
        }

        public class Parameters
        {
            public DiscountListType ListType { get; set; }
            public string ViewNameForScreenTracking { get; set; }
        }
    }
}
