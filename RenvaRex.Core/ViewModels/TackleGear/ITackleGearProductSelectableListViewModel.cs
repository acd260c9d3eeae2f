/*
 * Extends ITackleGearProductListViewModel with gear selection: bindable items, a tackle box
 * summary cache, the categories component and the selected entries, with a view of those in the
 * current category. Its methods insert, delete or update products, apply a
 * MyTackleBoxChangedMessage to the cache and scroll to an item by gear id.
 */
using MvvmCross.Commands;
using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Lists.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.TackleGear.Components;
using RenvaRex.Core.ViewModels.TackleGear.Utils;

namespace RenvaRex.Core.ViewModels.TackleGear;

public interface ITackleGearProductSelectableListViewModel : ITackleGearProductListViewModel
{
	FAObservableCollection<IFAItem> Items
	{
		get;
	}

	IList<UserTackleBoxSummaryModel> TackleGearModelsCache
	{
		get;
	}

	ITackleGearCategoriesViewModelComponent TackleGearCategoriesViewModelComponent
	{
		get;
	}

	/// <summary>
	/// This is a concrete List, so callers can add or remove entries directly, and doing so raises
	/// no change notification.
	/// </summary>
	List<GearSummaryItemViewModel> SelectedItems
	{
		get;
	}

	IEnumerable<GearSummaryItemViewModel> SelectedItemsOfSelectedCategory
	{
		get;
	}

	IMvxAsyncCommand<IFAItem> ShowGearDetailsCommand
	{
		get;
	}

	int GetLastIndexOfSelectedItems();
	GearSummaryItemViewModel CreateSelectedItem(GearSummary gearSummary);
	/// <summary>
	/// scrollAfterInserting defaults to true, so callers that must keep the current scroll position
	/// have to pass false.
	/// </summary>
	Task UpdateTackleGearCacheFrom(MyTackleBoxChangedMessage message, bool scrollAfterInserting = true);
	Task InsertNewProduct(TackleGearProduct tackleGearProduct, bool scrollAfterInserting = true);
	Task DeleteProduct(TackleGearProduct tackleGearProduct);
	void UpdateProduct(TackleGearProduct tackleGearProduct);
	void ScrollToGearSummaryItem(string gearId);
}
