/*
 * Collects the items of the home screen's currently selected feed page, turns each into a test
 * item model tagged with its index, and picks the first ad of each kind into a summary that is
 * serialized to JSON. The JSON service is resolved from the MvvmCross IoC container. Most failures
 * are written to the console and give an empty list or empty string instead of an exception.
 * GetFeedPostItems is the exception: it throws when the feed is empty.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Feed;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.UI.Tests.Core.Models;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.UI.Tests.Core;

public class FeedBackdoorHelper
{
    public string GetUITestFeedSummaryAsJson()
    {
        string result = string.Empty;

        List<IFAItem> faItemFeed = GetFeedFromViewModel();
        List<UITestFeedItemModel> uiTesTItemItems = ConvertToUITestFeedItemModels(faItemFeed);

        IUITestFeedSummary feedSummary = BuildUITestFeedSummary(uiTesTItemItems);

        result = ToJson(feedSummary);

        return result;
    }

    List<IFAItem> GetFeedFromViewModel()
    {
        List<IFAItem> items = null;

        try
        {
            FeedsHomeViewModel homeViewModel = FeedsHomeViewModel.Instance;

            // Only the page at PageIndex is read. If that page's view model is not an IFeed,
            // feedView is null and an empty collection stands in.
            IFeed feedView = homeViewModel.Pages[homeViewModel.PageIndex].ViewModel as IFeed;

            var feedItems = feedView?.Items ?? new FAObservableCollection<IFAItem>();

            var listItems = feedItems.ToList();

            items = listItems;
        }
        catch(Exception ex)
        {
            Console.WriteLine(ex.Message);
        }

        // On any failure above, items stays null, so callers get an empty list, never null.
        return items?.ToList() ?? new List<IFAItem>();
    }

    public List<UITestFeedItemModel> ConvertToUITestFeedItemModels(List<IFAItem> faItemFeed)
    {
        List<UITestFeedItemModel> uiTestFeedItems = new List<UITestFeedItemModel>();

        try
        {
            for(int i = 0; i < faItemFeed.Count; i++)
            {
                try
                {
                    // The feed index is passed along, so skipped or failed items leave gaps in the
                    // indices that later items receive.
                    UITestFeedItemModel? item = UITestFeedItemModel.Convert(faItemFeed[i], i);

                    if (item is null)
                    {
                        Console.WriteLine("NULL");
                        continue;
                    }

                    uiTestFeedItems.Add(item);
                }
                catch(Exception)
                {
                    Console.WriteLine($"Failure creating FeedItemSummary for element: {i}");
                }
            }

            // This throw is caught just below, so an empty result is only logged and the empty
            // list is still returned.
            if (uiTestFeedItems.Count < 1)
                throw new Exception("No Feed Items Found");
        }
        catch(Exception ex)
        {
            Console.WriteLine(ex.Message);
        }

        return uiTestFeedItems;
    }

    public List<FeedPostItem> GetFeedPostItems()
    {
        List<FeedPostItem> items = null;

        // Items that are not FeedPostItem become null entries rather than being dropped, so the
        // count matches the whole feed.
        items = GetFeedFromViewModel().Select(x => x as FeedPostItem).ToList();

        if (items.Count < 1)
            throw new Exception("No Feed Items Found");

        return items;
    }

    public IUITestFeedSummary BuildUITestFeedSummary(List<UITestFeedItemModel> feed)
    {
        // Each field is null when nothing matches. For ad types [Internal, ExternalDirectSales,
        // ExternalProgrammatic], FirstExternalAd and FirstExternalDirectSalesAd are both the
        // second item.
        UITestAdsOnlyFeedSummary feedSummary = new UITestAdsOnlyFeedSummary
        {
            FirstInternalAd = feed.Where(x => x.AdType == AdType.Internal).FirstOrDefault(),
            FirstExternalAd = feed.Where(x => x.AdType == AdType.ExternalProgrammatic || x.AdType == AdType.ExternalDirectSales).FirstOrDefault(),
            FirstExternalDirectSalesAd = feed.Where(x => x.AdType == AdType.ExternalDirectSales).FirstOrDefault(),
            FirstExternalProgrammaticAd = feed.Where(x => x.AdType == AdType.ExternalProgrammatic).FirstOrDefault()
        };

        return feedSummary;
    }

    string ToJson(IUITestFeedSummary feedSummary)
    {
        string json = string.Empty;

        try
        {
            var jsonService = Mvx.IoCProvider.Resolve<IJsonService>();

            json = jsonService.SerializeObject(feedSummary);
        }
        catch(Exception ex)
        {
            // A failed resolve or serialization leaves json as the empty string.
            Console.WriteLine(ex.Message);
        }

        return json;
    }
}
