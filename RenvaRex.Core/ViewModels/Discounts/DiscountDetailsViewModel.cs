/*
 * Loads one discount by id and lets the user redeem it: Prepare stores the id, Initialize fetches
 * the details and names the view after the title, and redeeming replaces Discount with what the
 * service returns.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Discounts;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Discounts;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Discounts
{
    /// <summary>
    /// One discount: its details and the redeem action. Redeeming replaces the shown discount with
    /// the redeemed one the service returns.
    /// </summary>
    public class DiscountDetailsViewModel : BaseViewModel, IMvxViewModel<DiscountDetailsViewModel.Parameters>
    {
        private readonly IDiscountsService _discountsService;
        private string _discountId;
        private DiscountModel _discount;

        public DiscountModel Discount
        {
            get => _discount;
            private set => SetProperty(ref _discount, value);
        }

        public IMvxAsyncCommand RedeemCommand { get; }

        public DiscountDetailsViewModel(ICoreServices coreServices, IDiscountsService discountsService)
            : base(coreServices)
        {
            _discountsService = discountsService;
            RedeemCommand = new FAMvxAsyncCommand(RedeemAsync);
            ShouldTrackScreenView = true;
            // A fixed tracking name, separate from ViewName, which follows the discount's title.
            ViewNameForScreenTracking = "Industry Discounts - Details";
        }

        public void Prepare(Parameters parameter)
        {
            // Both the load and the redeem use this id, so Prepare must run before Initialize.
            _discountId = parameter.DiscountId;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await ExecuteProtected(async () =>
            {
                Discount = await _discountsService.GetDetails(_discountId, AliveToken);
                // A null discount leaves ViewName null.
                ViewName = Discount?.Title;
            });
        }

        private Task RedeemAsync()
            => ExecuteProtected(async () =>
            {
                // Uses the stored id rather than Discount, and assigns the result as it comes, so
                // the page shows the redeemed state the service returns.
                Discount = await _discountsService.Redeem(_discountId, AliveToken);
            });

        public class Parameters
        {
            public string DiscountId { get; set; }
        }
    }
}
