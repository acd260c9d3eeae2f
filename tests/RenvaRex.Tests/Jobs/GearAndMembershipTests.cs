/*
 * Covers brands and missing-brand reports, product reviews, the own tackle box, discounts and the
 * VIP card. It also covers the membership and trial screens, the VIP upgrade, page insights, and
 * tackle gear search and custom gear. Each test runs against seeded API replies with a 60 second
 * timeout. Screens are reached by app.Open or by commands, and results are read from app.Screen,
 * view model state and the request log. Answer serves the commands that show an AlertDialog: it
 * waits for the dialog, taps positive, then lets the command finish.
 */
using Android.App;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.Home;
using RenvaRex.Core.ViewModels.Home.More;
using RenvaRex.Core.ViewModels.MyProfile;
using MvvmCross.Commands;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Brands;
using RenvaRex.Core.ViewModels.Discounts;
using RenvaRex.Core.ViewModels.Discounts.Data;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAPages;
using RenvaRex.Core.ViewModels.Insights;
using RenvaRex.Core.ViewModels.Insights.Utils;
using RenvaRex.Core.ViewModels.Reviews;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.TackleGear;
using RenvaRex.Core.ViewModels.TackleGear.Utils;

namespace RenvaRex.Tests.Jobs;

public class GearAndMembershipTests
{
    /// <summary>Runs a command that shows a dialog and taps its positive button; returns the dialog.</summary>
    private static async Task<AlertDialog> Answer(Func<Task> command)
    {
        // The dialog shown before the command is kept so that an older dialog is not taken for the
        // new one.
        var before = Dialog.LastShown;
        var run = command();
        // Polls every 10 ms until a new dialog is showing or the command has finished, whichever
        // comes first.
        while (!(Dialog.LastShown is AlertDialog dialog && dialog != before && dialog.IsShowing) && !run.IsCompleted)
            await Task.Delay(10);
        var shown = Assert.IsType<AlertDialog>(Dialog.LastShown);
        // The command may be waiting on the dialog, so it is awaited only after the tap.
        shown.Click(-1);
        await run;
        return shown;
    }

    [Fact(Timeout = 60000)]
    public async Task BrandsAreListedAndAMissingBrandIsReported()
    {
        // The POST key answers the missing-brand report. The page's sponsor carries the logo URI
        // that its row should show.
        using var app = RunningApp.Start("""
            {
              "/api/brands/promoted": [ { "id": "b1", "name": "Reel Co" } ], "POST /api/missingreports/brands": "r1",
              "/api/pages/p1/brands": { "sponsors": [
                  { "id": "b1", "name": "Reel Co", "websiteUrl": "https://reel.example", "photo": { "mediaUri": "https://img.example/reel.png" } } ] }
            }
            """);
        await app.SignInAsync();

        // A page's brands show each brand's name and logo.
        var pageBrands = await app.Open<EntityProfileBrandsViewModel, EntityProfileBrandsViewModel.Parameters>(new() { EntityId = "p1", EntityType = EntityType.Page });
        await app.Until(() => pageBrands.Items.OfType<FAListDataItem>().Any());
        var row = pageBrands.Items.OfType<FAListDataItem>().Single();
        // The tuple compares title and logo URI in one assert; a row without an image yields null
        // for the URI.
        Assert.Equal(("Reel Co", "https://img.example/reel.png"), (row.CleanTitle, row.PrimaryImage?.Image.MediaUri));

        var brands = await app.Open<BrandsSearchListViewModel, BrandsSearchListViewModel.Parameters>(
            new BrandsSearchListViewModel.Parameters { BrandType = BrandType.Sponsors, EntityId = "p1", EntityType = EntityType.Page });
        // The search list is opened for page p1's sponsors, and the test waits for Reel Co among
        // its rows.
        await app.Until(() => brands.Items.OfType<FAListDataItem>().Any(i => i.CleanTitle == "Reel Co"));

        await brands.ReportMissingCommand.ExecuteAsync();
        var report = Assert.IsType<BrandReportMissingViewModel>(app.Screen);
        // With the form still empty, Submit cannot run.
        Assert.False(report.SubmitCommand.CanExecute());
        report.BrandName = "Lure Works";
        report.Website = "https://lureworks.example";
        await report.SubmitCommand.ExecuteAsync();
        // app.Api.Get for the report route must contain the typed brand name, and the report
        // screen must close after submitting.
        Assert.Contains("Lure Works", app.Api.Get("/api/missingreports/brands"));
        Assert.IsNotType<BrandReportMissingViewModel>(app.Screen);
    }

    [Fact(Timeout = 60000)]
    public async Task AProductsReviewsAreReadAndOneIsWritten()
    {
        // The route is built with the app's own plural route helper so that the seed key matches
        // the path the app requests.
        var reviews = "/api/" + EntityType.TackleGearProduct.ToPluralRouteString() + "/t1/reviews";
        using var app = RunningApp.Start($$"""
            { "{{reviews}}": [ { "id": "r1", "rating": 5, "text": "Casts a mile and never tangles.", "user": { "id": "a2", "fullName": "Ann Reel" } } ] }
            """);
        await app.SignInAsync(verified: true);

        var product = await app.Open<TackleGearOverviewViewModel, TackleGearOverviewViewModel.Parameters>(
            new TackleGearOverviewViewModel.Parameters { Product = new TackleGearProduct { Id = "t1" } });
        var list = product.ReviewsListViewModelComponent;
        await app.Until(() => list.Items.OfType<UserReviewItemViewModel>().Any(r => r.Text == "Casts a mile and never tangles."));

        // Execute returns no task, so the test polls for the all-reviews screen.
        list.SeeAllReviewsCommand.Execute();
        await app.Until(() => app.Screen is EntityReviewsViewModel);
        var all = ((EntityReviewsViewModel)app.Screen).ReviewsListViewModelComponent;
        await app.Until(() => all.Items.OfType<UserReviewItemViewModel>().Any());

        // The command is started with 4 and left running while the create screen is filled.
        // Awaiting it after PostReview makes sure the post has gone out.
        var writing = list.CreateReviewCommand.ExecuteAsync(4);
        await app.Until(() => app.Screen is CreateReviewViewModel);
        var create = (CreateReviewViewModel)app.Screen;
        create.ReviewText.Value = "Great spinner for summer bass, holds up well.";
        create.PostReviewCommand.Execute();
        await writing;
        Assert.Contains("Great spinner for summer bass", app.Api.Get(reviews));
    }

    [Fact(Timeout = 60000)]
    public async Task TheOwnProfilesTackleBoxListsTheAnglersGear()
    {
        using var app = RunningApp.Start("""
            { "/api/anglers/u1/profile": { "id": "u1", "firstName": "Me" }, "/api/v1/tackleGear": { "status": 0, "result": [ { "id": "t1", "category": { "id": 1, "description": "Lures" }, "product": { "id": "t1", "description": "Bass Spinner" }, "manufacturer": { "id": "m1", "description": "Reel Co" } } ] } }
            """);
        await app.SignInAsync();

        var profile = await app.Open<RenvaRex.Core.ViewModels.Anglers.AnglerProfileViewModel, RenvaRex.Core.ViewModels.Anglers.AnglerProfileViewModel.Parameters>(
            new RenvaRex.Core.ViewModels.Anglers.AnglerProfileViewModel.Parameters { AnglerProfile = new RenvaRex.Core.Models.Angler.AnglerDetailModel { Id = "u1" } });
        // The tackle box page is found by its view model type rather than by tag.
        var box = (TackleBoxViewModel)profile.Pages.Single(p => p.ViewModelType == typeof(TackleBoxViewModel)).ViewModel;
        await app.Until(() => box.Items.OfType<GearSummaryItemViewModel>().Any());
        // The gear request carries the profile's id u1 as UserId.
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /api/v1/tackleGear?UserId=u1"));
    }

    [Fact(Timeout = 60000)]
    public async Task DiscountsAreListedShownAndRedeemed()
    {
        using var app = RunningApp.Start("""
            {
              "/api/discounts/offers": [ { "discountId": "d1", "title": "20% off reels" } ],
              "/api/discounts/coupons": [],
              "/api/discounts/d1": { "discountId": "d1", "title": "20% off reels" },
              "POST /api/discounts/d1/redeem": { "discountId": "d1", "title": "20% off reels", "remainingCount": 0 }
            }
            """);
        var home = (HomeViewModel)await app.SignInAsync();
        var more = (MoreViewModel)home.Pages.Single(p => p.Tag == "More").ViewModel;
        // More items load asynchronously, so the test waits until the discounts entry is among
        // them.
        await app.Until(() => more.MoreItems?.Any(i => i.Name == Strings.IndustryDiscounts) == true);
        await ((IMvxAsyncCommand<MoreDataModel>)more.ItemSelectedCommand).ExecuteAsync(more.MoreItems.Single(i => i.Name == Strings.IndustryDiscounts));

        var discounts = (DiscountsViewModel)app.Screen;
        // The first page of the discounts screen is the offers list.
        var offers = (DiscountsListViewModel)discounts.Pages[0].ViewModel;
        await app.Until(() => offers.Items.OfType<IDiscountListItem>().Any());
        await offers.ItemSelectedCommand.ExecuteAsync(offers.Items.OfType<IDiscountListItem>().First());
        // Picking the first offer opens its details, filled from the discount route.
        var details = Assert.IsType<DiscountDetailsViewModel>(app.Screen);
        Assert.Equal("20% off reels", details.Discount.Title);
        await details.RedeemCommand.ExecuteAsync();
        // The redeem reply's remainingCount of 0 replaces the shown discount.
        Assert.Equal(0, details.Discount.RemainingCount);
    }

    [Fact(Timeout = 60000)]
    public async Task TheMoreTabsVipCardSendsANonMemberToTheUpgradeNotToMyMembership()
    {
        using var app = RunningApp.Start();
        var home = (HomeViewModel)await app.SignInAsync();
        var more = (MoreViewModel)home.Pages.Single(p => p.Tag == "More").ViewModel;

        // For a signed-in user without VIP, the card shows the purchase-not-supported dialog. Home
        // stays on screen and VIP stays off.
        var alert = await Answer(() => ((IMvxAsyncCommand)more.VipCardClickCommand).ExecuteAsync());

        Assert.Equal(Strings.PurchaseNotSupportedDescription, alert.Message);
        Assert.Same(home, app.Screen);
        Assert.False(app.Resolve<IMembershipLevelService>().IsEnabled(MembershipType.VIP));
    }

    [Fact(Timeout = 60000)]
    public async Task MyMembershipShowsThePlanAndBenefitsWithNoCancelWithoutAStoreSubscription()
    {
        using var app = RunningApp.Start("""{ "/api/discounts/offers": [ { "discountId": "d1", "title": "20% off reels", "brand": { "name": "Reel Co" } } ], "/api/discounts/coupons": [] }""");
        await app.SignInAsync(verified: true);

        // The More tab opens this screen for VIP members only, and nothing here can make one.
        var membership = await app.Open<MyMembershipViewModel>();

        Assert.NotNull(membership.VipCard);
        // Without a store subscription there is nothing to cancel.
        Assert.False(membership.CanCancelMembership);
        // The membership discount takes its title from the offer's brand name, not from the offer
        // title.
        Assert.Equal("Reel Co", membership.BenefitsComponent.MembershipDiscounts.Single().Title);
        Assert.Contains(membership.BenefitsComponent.VipFeatures, f => f.Title == "No Ads");
        await membership.BenefitsComponent.ViewAllDiscountsCommand.ExecuteAsync();
        // Viewing all discounts opens the discounts screen.
        Assert.IsType<DiscountsViewModel>(app.Screen);
    }

    [Fact(Timeout = 60000)]
    public async Task TheTrialPreviewOfAnAccountWithNoTrialShowsItExpired()
    {
        using var app = RunningApp.Start("""{ "/api/discounts/offers": [] }""");
        await app.SignInAsync();
        var feedServices = app.Resolve<ICoreFeedServices>();
        feedServices.FeedTrialMembershipPreviewViewModelComponent.BuildTrialPreview();
        // With no trial on the account, no preview list item is built.
        Assert.Null(feedServices.FeedTrialMembershipPreviewViewModelComponent.TrialMembershipPreviewListItem);

        // The details command still opens the preview screen, which shows the trial as expired
        // with 0 days left.
        await ((IMvxAsyncCommand)feedServices.FeedTrialMembershipPreviewViewModelComponent.ShowDetailsCommand).ExecuteAsync();

        var preview = Assert.IsType<TrialMembershipPreviewViewModel>(app.Screen);
        Assert.True(preview.IsTrialExpired);
        Assert.Equal("Explore", preview.BenefitsComponent.VipFeaturesTitle);
        Assert.Equal(0, preview.TimeLeftDays);
    }

    [Fact(Timeout = 60000)]
    public async Task TheVipUpgradeReachesTheStoreWhichSellsNothingAndTheFeatureStaysLocked()
    {
        using var app = RunningApp.Start();
        await app.SignInAsync();
        var membership = app.Resolve<IMembershipLevelService>();
        // The VIP map badge placement is advertisable for a non-member, so the upgrade can be
        // offered from there.
        Assert.True(membership.IsAdvertisable(MembershipDiscoveryPlacements.VipMapBadge));

        // The upgrade path ends at the not-supported dialog. Afterwards VIP and the exact location
        // feature stay off, and there is no subscription.
        var alert = await Answer(() => membership.NavigateToUpgradeOverviewAsync(Feature.ExactPostLocation, MembershipDiscoveryPlacements.VipMapBadge));

        Assert.Equal(Strings.PurchaseNotSupportedDescription, alert.Message);
        Assert.False(membership.IsEnabled(MembershipType.VIP));
        Assert.False(membership.IsEnabled(Feature.ExactPostLocation));
        Assert.Null(membership.VipSubscription);
    }

    [Fact(Timeout = 60000)]
    public async Task APagesInsightsAreShownFromItsDetails()
    {
        // The page JSON is spliced into the seed through a $$ raw string, so its single braces
        // stay literal.
        const string page = """{ "id": "p1", "name": "Lakeside Tackle", "membership": 4 }""";
        using var app = RunningApp.Start($$"""
            { "/api/pages/p1": {{page}}, "/api/analytics/pages/p1": { "pageViews": 4242, "newFollowers": 17 } }
            """);
        await app.SignInAsync();

        var details = await app.Open<FAPageDetailsViewModel, FAPageDetailsViewModel.Parameters>(
            new FAPageDetailsViewModel.Parameters { FAPage = new RenvaRex.Core.Models.FAPages.FAPage { Id = "p1" } });
        // The insights button is shown for this page.
        Assert.True(details.ShowInsightsButton);
        details.ShowInsightsCommand.Execute();
        await app.Until(() => app.Screen is InsightsViewModel);
        var insights = (InsightsViewModel)app.Screen;
        // The value is formatted with N0 in the current culture, so under an English culture 4242
        // appears as 4,242.
        await app.Until(() => insights.Items.OfType<InsightsListItem>().Any(i => i.Value == 4242.ToString("N0")));
    }

    [Fact(Timeout = 60000)]
    public async Task TackleGearProductsAreSearchedAndOneIsOpened()
    {
        using var app = RunningApp.Start("""
            {
              "/tgproducts/search": { "status": 0, "result": { "items": [ { "id": "t1", "title": "Bass Spinner", "category": { "id": 1, "description": "Lures" }, "manufacturer": { "id": "m1", "description": "Reel Co" } } ] } },
              "/api/v1/tackleGearProduct/t1": { "status": 0, "result": { "id": "t1", "category": { "id": 1, "description": "Lures" },
                  "manufacturer": { "id": "m1", "description": "Reel Co" }, "productGroup": { "id": "g1", "description": "Spinners" }, "product": { "id": "t1", "description": "Bass Spinner" } } }
            }
            """);
        await app.SignInAsync();

        var gear = await app.Open<TackleGearCategoriesViewModel, RenvaRex.Core.ViewModels.TackleGear.Parameters>(new RenvaRex.Core.ViewModels.TackleGear.Parameters());
        gear.SearchMediator.SearchCommand.Execute("spinner");
        await app.Until(() => gear.TackleSearchMediator.SearchItems.OfType<GearSummaryItemViewModel>().Any(i => i.GearSummary.Id == "t1"));
        // The search request carries the typed text and the signed-in user's id, u1.
        Assert.Contains(app.Api.Requests, r => r.StartsWith("GET /tgproducts/search?searchText=spinner&userId=u1"));

        gear.TackleSearchMediator.SearchItemSelectedCommand.Execute(gear.TackleSearchMediator.SearchItems.OfType<GearSummaryItemViewModel>().First());
        await app.Until(() => app.Screen is TackleGearOverviewViewModel);
        var overview = (TackleGearOverviewViewModel)app.Screen;
        // Selecting the result loads the product route, whose manufacturer and category reach the
        // overview.
        Assert.Equal(("t1", "Reel Co", "Lures"), (overview.Product.Id, overview.Product.Manufacturer.Description, overview.Product.Category.Description));
        // The overview's title is the product group's description.
        Assert.Equal("Spinners", overview.ViewName);
    }
    [Fact(Timeout = 60000)]
    public async Task GearSearchRunsANewWordTypedAfterATermThatFoundNothing()
    {
        // Every search is answered with an empty item list.
        using var app = RunningApp.Start("""{ "/tgproducts/search": { "status": 0, "result": { "items": [] } } }""");
        await app.SignInAsync();
        var gear = await app.Open<TackleGearCategoriesViewModel, RenvaRex.Core.ViewModels.TackleGear.Parameters>(new RenvaRex.Core.ViewModels.TackleGear.Parameters());

        gear.SearchMediator.SearchCommand.Execute("bass");
        await app.Until(() => app.Api.Requests.Any(r => r.StartsWith("GET /tgproducts/search?searchText=bass&")));
        await Task.Delay(500); // the empty answer is taken in
        gear.SearchMediator.SearchCommand.Execute("bass jig");

        // The space in the new term must show up as + in the query string.
        await app.Until(() => app.Api.Requests.Any(r => r.StartsWith("GET /tgproducts/search?searchText=bass+jig")), 10);
    }

    [Fact(Timeout = 60000)]
    public async Task CustomTackleIsAddedFromTheGearSearchWithItsBrandAndModel()
    {
        using var app = RunningApp.Start("""{ "POST /api/v1/tackleGear": { "status": 0, "result": "t9" } }""");
        await app.SignInAsync(verified: true);
        var gear = await app.Open<TackleGearCategoriesViewModel, RenvaRex.Core.ViewModels.TackleGear.Parameters>(new RenvaRex.Core.ViewModels.TackleGear.Parameters());

        await gear.TackleSearchMediator.AddCustomTackleGearCommand.ExecuteAsync();
        var add = Assert.IsType<AddCustomTackleViewModel>(app.Screen);
        // Saving an empty form keeps the screen and posts nothing.
        await add.SaveCommand.ExecuteAsync();
        Assert.Same(add, app.Screen);
        Assert.DoesNotContain(app.Api.Requests, r => r.StartsWith("POST /api/v1/tackleGear"));

        add.Category = new RenvaRex.Core.Models.Common.IdDescription<int> { Id = 1, Description = "Lures" };
        add.Brand = new RenvaRex.Core.Models.FishSpecies.IdDescriptionWithPhoto<string> { Id = "m1", Description = "Reel Co" };
        add.ProductLine.Value = "Spinners";
        add.ModelName.Value = "Bass Spinner 3";
        await add.SaveCommand.ExecuteAsync();

        // Once category, brand, product line and model are set, the post carries the model name
        // and the screen closes.
        Assert.Contains("Bass Spinner 3", app.Api.Get("/api/v1/tackleGear"));
        Assert.NotSame(add, app.Screen);
    }

    [Fact(Timeout = 60000)]
    public async Task CustomTackleCarriesTheIdTheServerGaveIt()
    {
        using var app = RunningApp.Start("""{ "POST /api/v1/tackleGear": { "status": 0, "result": "t9" } }""");
        await app.SignInAsync(verified: true);
        var created = new List<TackleGearProduct>();
        // The strong subscription keeps the handler alive for the whole test; the using statement
        // disposes the token at the end.
        using var token = app.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>().Subscribe<RenvaRex.Core.Messages.TackleGear.TackleGearProductMessage>(m => created.Add(m.TackleGear), MvvmCross.Plugin.Messenger.MvxReference.Strong);
        var gear = await app.Open<TackleGearCategoriesViewModel, RenvaRex.Core.ViewModels.TackleGear.Parameters>(new RenvaRex.Core.ViewModels.TackleGear.Parameters());

        await gear.TackleSearchMediator.AddCustomTackleGearCommand.ExecuteAsync();
        var add = Assert.IsType<AddCustomTackleViewModel>(app.Screen);
        add.Category = new RenvaRex.Core.Models.Common.IdDescription<int> { Id = 1, Description = "Lures" };
        add.Brand = new RenvaRex.Core.Models.FishSpecies.IdDescriptionWithPhoto<string> { Id = "m1", Description = "Reel Co" };
        add.ProductLine.Value = "Spinners";
        add.ModelName.Value = "Bass Spinner 3";
        await add.SaveCommand.ExecuteAsync();

        // The single message's product id is t9, the id the server returned for the post.
        Assert.Equal("t9", Assert.Single(created).Product.Id);
    }
}
