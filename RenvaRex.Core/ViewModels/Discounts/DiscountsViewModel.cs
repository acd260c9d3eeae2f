/*
 * Sets up the Industry Discounts screen as two tabs, each a DiscountsListViewModel page:
 * "Discover" lists offers and "My Discounts" lists coupons, and each page has its own
 * screen-tracking name.
 */
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Tabs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Discounts
{
    public class DiscountsViewModel : BaseViewModel, IPageViewModel
    {
        /// <summary>
        /// Null until Initialize runs, so callers must not read it before then.
        /// </summary>
        public IReadOnlyList<Page> Pages { get; private set; } = null;
        public int PageIndex { get; private set; } = 0;

        public DiscountsViewModel(ICoreServices coreServices) : base(coreServices)
        {
            ViewName = "Industry Discounts";
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Runs after base initialization, and copying the lazy iterator into a list creates
            // each page once, so later reads of Pages reuse the same page objects.
            Pages = new List<Page>(GetPages());
        }

        private IEnumerable<Page> GetPages()
        {
            // Both pages get AliveToken as it stands when this iterator is enumerated inside
            // Initialize.
            yield return new Page<DiscountsListViewModel, DiscountsListViewModel.Parameters>(
                "Discover",
                AliveToken,
                new DiscountsListViewModel.Parameters
                {
                    ListType = DiscountsListViewModel.DiscountListType.Offer,
                    ViewNameForScreenTracking = "Industry Discounts - Discover"
                });

            yield return new Page<DiscountsListViewModel, DiscountsListViewModel.Parameters>(
                "My Discounts",
                AliveToken,
                new DiscountsListViewModel.Parameters
                {
                    ListType = DiscountsListViewModel.DiscountListType.Coupon,
                    ViewNameForScreenTracking = "Industry Discounts - My Discounts"
                });
        }
    }
}
