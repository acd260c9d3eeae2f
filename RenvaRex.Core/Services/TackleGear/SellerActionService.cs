/*
 * Buy now passes through a chain of overloads: a view model gives its GearSummary, a summary or
 * product gives its store list, name and id, and a store list leads to single-store visits. The
 * list step decides between opening the only store directly and showing a menu. The single-store
 * step fetches the store link from the web API, tracks the visit, then opens the link. The product
 * id travels inside the TrackingContext, since the single-store step reads it from there to build
 * the link URL.
 */
using System.Globalization;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.ViewModels.TackleGear.Utils;

namespace RenvaRex.Core.Services.TackleGear;

/// <summary>
/// Buy now: with several stores the user picks one from a menu, with one store it opens at
/// once. A store's page is reached through the link the web API hands out for that product and
/// store (the API authorizes the visit), opened in the external browser. Each visit is tracked
/// with its context.
/// </summary>
public class SellerActionService : BaseRestApiService, ISellerActionService
{
    private readonly IContextMenu _contextMenu;
    private readonly IBrowserNavigationService _browserNavigationService;
    private readonly ILog _log;

    public SellerActionService(INetworking networking, IRestApiService restApiService, IJsonService jsonService,
        IContextMenu contextMenu, IBrowserNavigationService browserNavigationService, ILog log)
        : base(networking, restApiService, jsonService)
    {
        _contextMenu = contextMenu;
        _browserNavigationService = browserNavigationService;
        _log = log;
    }

    public Task BuyNowAsync(GearSummaryItemViewModel gearSummary, TrackingContext context)
    {
        // A null view model passes null on, and the next overload then does nothing.
        return BuyNowAsync(gearSummary?.GearSummary, context);
    }

    public Task BuyNowAsync(GearSummary gearSummary, TrackingContext context)
    {
        return gearSummary == null
            ? Task.CompletedTask
            : BuyNowAsync(gearSummary.Stores, gearSummary.Description, gearSummary.Id, context);
    }

    public Task BuyNowAsync(TackleGearProduct product, TrackingContext context)
    {
        // A null product does nothing; a product with no name passes null, and the menu title then
        // falls back to the Buy now text.
        return product == null
            ? Task.CompletedTask
            : BuyNowAsync(product.Stores, product.Name?.ToString(), product.Id, context);
    }

    public async Task BuyNowAsync(IReadOnlyList<Seller> stores, string productName, string productId, TrackingContext context)
    {
        // With no stores, nothing is fetched, tracked or shown.
        if (stores == null || stores.Count == 0)
        {
            return;
        }

        // The product id is attached here because BuyNowAsync(Seller) reads it from the context;
        // without it the product segment of the link URL would be empty.
        var productContext = TrackingContext.From(context).WithProductId(productId);
        if (stores.Count == 1)
        {
            await BuyNowAsync(stores[0], productContext);
            return;
        }

        // Each store becomes a menu item whose action is the single-store visit, with Cancel added
        // last, so three stores give four items.
        var items = stores
            .Select(store => AsyncMenuItem.From(StoreTitle(store), () => BuyNowAsync(store, productContext)))
            .Append(AsyncMenuItem.From(Strings.Cancel, () => Task.CompletedTask, isCancel: true))
            .ToList();

        // When nothing is chosen, or Cancel is chosen, no store is visited, since Cancel's action
        // is a completed task.
        var chosen = await _contextMenu.ShowAsync(productName ?? Strings.BuyNow, items);
        if (chosen?.AsyncAction != null)
        {
            await chosen.AsyncAction();
        }
    }

    public async Task BuyNowAsync(Seller store, TrackingContext context)
    {
        if (store == null)
        {
            return;
        }

        // The link is requested again on every visit; nothing is cached.
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/tacklegear/products/{context?.ProductId}/sellers/{store.Id}/link";
        var (link, _) = await _restApiService.Get<string>(url, null, true);

        // The visit is tracked once the link request returns, even if the link is empty; if the
        // request throws, nothing is tracked.
        _log.TrackAction(nameof(SellerActionService), "BuyNow", new()
        {
            ["Store"] = store.Name,
            ["ProductId"] = context?.ProductId,
            ["Screen"] = context?.Screen,
            ["Section"] = context?.Section,
            ["EntityType"] = context?.EntityType?.ToString(),
            ["EntityId"] = context?.EntityId,
            ["ResponseId"] = context?.ResponseId
        });

        // An empty link opens nothing, and a non-empty one always opens outside the app.
        if (!string.IsNullOrEmpty(link))
        {
            await _browserNavigationService.Navigate(link, forceExternalBrowser: true);
        }
    }

    /// <summary>
    /// The store's name, with its price when known, e.g. "Tackle Shop - 24.99".
    /// </summary>
    private static string StoreTitle(Seller store) =>
        store.Price > 0 ? $"{store.Name} - {store.Price.ToString("0.00", CultureInfo.CurrentCulture)}" : store.Name;
}
