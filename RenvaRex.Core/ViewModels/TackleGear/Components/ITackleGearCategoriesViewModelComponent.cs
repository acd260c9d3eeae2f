/*
 * Declares a component that keeps a bindable collection of TackleGearCategoryTag values and a
 * current selection, changed by a command or by either SelectCategoryByAsync overload. The owner
 * reacts to selection changes through two settable delegates.
 */
using RenvaRex.Core.ViewModels.TackleGear;
using RenvaRex.Core.Lists.Collections;
using MvvmCross.Commands;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.TackleGear.Components;

public interface ITackleGearCategoriesViewModelComponent
{
	FAObservableCollection<TackleGearCategoryTag> Categories
	{
		get;
	}

	TackleGearCategoryTag SelectedCategory
	{
		get;
	}

	IMvxAsyncCommand<TackleGearCategoryTag> CategorySelectedCommand
	{
		get;
	}

	Func<TackleGearCategoryTag, Task> OnCategorySelectedChangedSuccessfully
	{
		get;set;
	}

	Action<TackleGearCategoryTag> OnCategorySelectedTriedToChange
	{
		get;set;
	}

	Task<bool> AddCategoryIfNeededAsync(int categoryId, string categoryName, CancellationToken cancelationToken);
	/// <summary>
	/// The optional categoryFilter gets the candidate tags and returns the tags to use
	/// asynchronously; it defaults to null.
	/// </summary>
	Task Initialize(ITackleGearProductListViewModel tackleGearProductListViewModel, bool includeSetups, bool landOnSetups, bool includeMostRecents, Func<System.Collections.Generic.IEnumerable<TackleGearCategoryTag>, Task<System.Collections.Generic.IEnumerable<TackleGearCategoryTag>>> categoryFilter = null);
	Task SelectCategoryByAsync(int categoryId);
	Task SelectCategoryByAsync(TackleGearCategoryTag category);
}
