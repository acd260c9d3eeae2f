/*
 * Declares a factory that turns tackle-gear models, recent searches, brands, categories, sellers
 * and ads into list item view models, with the BuildDataItem overload picked by the input model
 * type. Commands that items bind to are passed in by the caller rather than created by the
 * builder, and FAList items take a listId to tag which list they belong to.
 */
namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;
using RenvaRex.Core.ViewModels.TackleGear.Utils.Items;
using MvvmCross.Commands;

public interface ITackleGearListItemBuilder
{
	ISearchResultItem BuildDataItem(RecentlyUsedSearch<GearSummary> recentlyUsed, IMvxCommand<ISearchResultItem> removeItemCommand);

	GearSummaryItemViewModel BuildDataItem(UserTackleBoxSummaryModel tackleGear, IMvxCommand<GearSummaryItemViewModel> showDetailCommand);

	/// <summary>
	/// When called with just a model and a command, C# picks the two-parameter overload above over
	/// this one, so this overload runs only if buyNowFallbacksToDetails is passed explicitly.
	/// </summary>
	GearSummaryItemViewModel BuildDataItem(UserTackleBoxSummaryModel tackleGear, IMvxCommand<GearSummaryItemViewModel> buyNowCommand, bool buyNowFallbacksToDetails = true);

	FAListDataItem BuildMyOwnCustomGearBrandDataItem(int listId);

	FAListDataItem BuildBrandIsMissingDataItem(int listId);

	FAListDataItem BuildDataItem(ITackleGear tackleGearElement, int listId);

	FAListDataItem BuildDataItem(TackleProductGroup tackleProductLine, int listId);

	GearSummaryItemViewModel BuildDataItem(TackleGearProductSummary tackleGearElement, IMvxCommand<GearSummaryItemViewModel> addRemoveToTackleBoxCommand);

	GearSummaryItemViewModel BuildDataItem(TackleGearSearchResultItem tackleGearSearchResult, bool isPicker, bool isSelected, IMvxCommand<GearSummaryItemViewModel> addRemoveToTackleBox, IMvxCommand<GearSummaryItemViewModel> showDetailCommand);

	/// <summary>
	/// This is the only FAList overload taking neither a listId nor a command.
	/// </summary>
	FAListDataItem BuildDataItem(TackleGearCategoryModel tackleGearCategory);

	/// <summary>
	/// With only the two required arguments, the defaults show the catches count, keep the action
	/// for other users' custom gear, hide buy-now and keep the fallback to details on.
	/// </summary>
	GearSummaryItemViewModel BuildDataItem(TackleGearProduct tackleGearProduct, IMvxCommand<GearSummaryItemViewModel> actionCommand, bool showCatchesCountIfAny = true, bool hideActionIfAnotherUsersCustomGear = false, bool showBuyNow = false, bool buyNowFallbacksToDetails = true);

	FAListDataItem BuildDataItem(Seller seller, string productName, IMvxCommand<FAListDataItem> buyNowCommand);

	TackleGearAdItemViewModel BuildAdItem(string responseId);

	/// <summary>
	/// This overload returns nothing, so its result can only land in the adItem passed in, such as
	/// one made by the overload above.
	/// </summary>
	void BuildAdItem(TackleGearAdItemViewModel adItem, Models.Marketing.Ad ad);
}
