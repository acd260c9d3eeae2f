using System.Globalization;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;
using RenvaRex.Core.ViewModels.TackleGear.Utils.Items;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

/// <summary>
/// Builds the rows of the tackle gear lists. Gear rows are GearSummaryItemViewModel, whose action
/// (add to or remove from the tackle box, details, buy now, remove from recents) follows the list;
/// brands, product lines, categories and sellers are plain list rows. The two special brand rows
/// carry the ids the brand list looks for: "MyOwnCustomGear" and "BrandIsMissing".
/// </summary>
public class TackleGearListItemBuilder : ITackleGearListItemBuilder
{
	private const string MyOwnCustomGearId = "MyOwnCustomGear";
	private const string BrandIsMissingId = "BrandIsMissing";

	private readonly IPreferences _preferences;

	public TackleGearListItemBuilder(IPreferences preferences)
	{
		_preferences = preferences;
	}

	/// <summary>
	/// A recent search term, or a recent gear whose only action removes it from the recents.
	/// </summary>
	public ISearchResultItem BuildDataItem(RecentlyUsedSearch<GearSummary> recentlyUsed, IMvxCommand<ISearchResultItem> removeItemCommand)
	{
		if (recentlyUsed.Type == RecentType.SearchTerm)
		{
			return new RecentlyUsedSearchTermItemViewModel(recentlyUsed.SearchTerm, new FAMvxCommand<ISearchResultItem>(i => removeItemCommand?.Execute(i)));
		}

		return new GearSummaryItemViewModel(recentlyUsed.Result, new FAMvxCommand<GearSummaryItemViewModel>(i => removeItemCommand?.Execute(i)), isRecentlyUsed: true);
	}

	public GearSummaryItemViewModel BuildDataItem(UserTackleBoxSummaryModel tackleGear, IMvxCommand<GearSummaryItemViewModel> showDetailCommand)
	{
		var item = new GearSummaryItemViewModel(tackleGear.ToGearSummary(), showDetailCommand);
		item.UpdateAction(true, true);
		return item;
	}

	public GearSummaryItemViewModel BuildDataItem(UserTackleBoxSummaryModel tackleGear, IMvxCommand<GearSummaryItemViewModel> buyNowCommand, bool buyNowFallbacksToDetails = true)
	{
		var item = new GearSummaryItemViewModel(tackleGear.ToGearSummary(), buyNowCommand);
		item.UpdateAction(false, true, showBuyNow: true, buyNowFallbacksToDetails: buyNowFallbacksToDetails);
		return item;
	}

	public FAListDataItem BuildMyOwnCustomGearBrandDataItem(int listId) =>
		CreateRow(listId, MyOwnCustomGearId, "My Own Custom Gear", null);

	public FAListDataItem BuildBrandIsMissingDataItem(int listId) =>
		CreateRow(listId, BrandIsMissingId, Strings.AddMissingBrand, null);

	public FAListDataItem BuildDataItem(ITackleGear tackleGearElement, int listId) =>
		CreateRow(listId, tackleGearElement.Id, tackleGearElement.Name, tackleGearElement.PhotoMedia);

	public FAListDataItem BuildDataItem(TackleProductGroup tackleProductLine, int listId) =>
		CreateRow(listId, tackleProductLine.Id, tackleProductLine.Name, tackleProductLine.PhotoMedia);

	public GearSummaryItemViewModel BuildDataItem(TackleGearProductSummary tackleGearElement, IMvxCommand<GearSummaryItemViewModel> addRemoveToTackleBoxCommand)
	{
		var gear = tackleGearElement.ToGearSummary();
		var item = new GearSummaryItemViewModel(gear, addRemoveToTackleBoxCommand);
		item.UpdateAction(false, gear.InUserTackleBox ?? false);
		return item;
	}

	/// <summary>
	/// In a picker the row is selected by tapping it and its button shows the details; otherwise the
	/// button adds the gear to the tackle box or takes it out.
	/// </summary>
	public GearSummaryItemViewModel BuildDataItem(TackleGearSearchResultItem tackleGearSearchResult, bool isPicker, bool isSelected, IMvxCommand<GearSummaryItemViewModel> addRemoveToTackleBox, IMvxCommand<GearSummaryItemViewModel> showDetailCommand)
	{
		var gear = tackleGearSearchResult.ToGearSummary();
		var item = new GearSummaryItemViewModel(gear, isPicker ? showDetailCommand : addRemoveToTackleBox)
		{
			IsSelected = isSelected
		};
		item.UpdateAction(isPicker, isPicker ? null : tackleGearSearchResult.InUserTackleBox);
		return item;
	}

	public FAListDataItem BuildDataItem(TackleGearCategoryModel tackleGearCategory) =>
		CreateRow(0, tackleGearCategory.Id.ToString(CultureInfo.InvariantCulture), tackleGearCategory.Name,
			string.IsNullOrEmpty(tackleGearCategory.ImageUrl) ? null : new Media { MediaUri = tackleGearCategory.ImageUrl });

	/// <summary>
	/// Another angler's custom gear cannot be added to the tackle box, so with
	/// hideActionIfAnotherUsersCustomGear its row has no action.
	/// </summary>
	public GearSummaryItemViewModel BuildDataItem(TackleGearProduct tackleGearProduct, IMvxCommand<GearSummaryItemViewModel> actionCommand, bool showCatchesCountIfAny = true, bool hideActionIfAnotherUsersCustomGear = false, bool showBuyNow = false, bool buyNowFallbacksToDetails = true)
	{
		var gear = tackleGearProduct.ToGearSummary();
		var item = new GearSummaryItemViewModel(gear, actionCommand)
		{
			ShowCatchesCountIfAny = showCatchesCountIfAny
		};

		if (hideActionIfAnotherUsersCustomGear && gear.IsCustom && gear.UserId != _preferences.UserId)
		{
			item.UpdateAction(false, null);
		}
		else
		{
			item.UpdateAction(false, gear.InUserTackleBox, showBuyNow: showBuyNow, buyNowFallbacksToDetails: buyNowFallbacksToDetails);
		}

		return item;
	}

	/// <summary>
	/// A store selling the product, with its price and a buy button.
	/// </summary>
	public FAListDataItem BuildDataItem(Seller seller, string productName, IMvxCommand<FAListDataItem> buyNowCommand)
	{
		var item = CreateRow(0, seller.Id, seller.Name, seller.Photo);
		item.Subtitle = seller.Price > 0 ? seller.Price.ToString("C", CultureInfo.GetCultureInfo("en-US")) : productName;
		item.Components.Add(FAListItemComponent.Subtitle);
		if (buyNowCommand != null)
		{
			item.Action = new FAListDataItemAction { ActionCommand = buyNowCommand };
			item.Components.Add(FAListItemComponent.Action);
		}

		return item;
	}

	/// <summary>
	/// An ad row waiting for its ad; it offers no VIP call to action.
	/// </summary>
	public TackleGearAdItemViewModel BuildAdItem(string responseId) =>
		new TackleGearAdItemViewModel(responseId, default(MembershipDiscoveryPlacements), false);

	public void BuildAdItem(TackleGearAdItemViewModel adItem, Ad ad)
	{
		adItem.AdData = new AdItemViewModel
		{
			Ad = ad,
			Id = ad.ResponseId,
			ResponseId = adItem.ResponseId,
		};
	}

	private static FAListDataItem CreateRow(int listId, string id, AttributedText title, Media image)
	{
		var item = new FAListDataItem(listId)
		{
			Id = id,
			Title = title,
			PrimaryImage = image == null ? null : new FAListDataItemImage { Image = image, ImageStyle = ImageStyle.Square, Aspect = Aspect.AspectFit }
		};
		item.Components.Add(FAListItemComponent.Title);
		if (image != null)
			item.Components.Add(FAListItemComponent.PrimaryImage);

		return item;
	}
}
