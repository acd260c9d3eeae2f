/*
 * Builds and tracks the category tabs of a tackle gear product list and passes tab changes on to
 * its owner. Initialize assembles the optional tabs, All and one tab per gear category, lets an
 * optional async filter trim them, marks the landing tab and then fills Categories. A tap calls
 * the tried-to-change callback, then selects the tab unless it is already selected and awaits the
 * changed-successfully callback so the owner can reload. Failures during a tap go to the owning
 * list's HandleException when an owner was given.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.TackleGear;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.TackleGear.Components;

/// <summary>
/// The category tabs above a tackle box list: most recent and setups when asked for, All, then the
/// gear categories in their usual order. Tapping a tab tells the owner it was tried
/// (OnCategorySelectedTriedToChange), selects it and then lets the owner reload
/// (OnCategorySelectedChangedSuccessfully).
/// </summary>
public class TackleGearCategoriesViewModelComponent : ITackleGearCategoriesViewModelComponent
{
	/// <summary>
	/// The owner list; supplies the cancellation token for filling the tabs and handles tap
	/// failures. Null until Initialize.
	/// </summary>
	private ITackleGearProductListViewModel _listViewModel;

	public FAObservableCollection<TackleGearCategoryTag> Categories { get; } = new FAObservableCollection<TackleGearCategoryTag>();

	public TackleGearCategoryTag SelectedCategory { get; private set; }

	public IMvxAsyncCommand<TackleGearCategoryTag> CategorySelectedCommand { get; }

	public Func<TackleGearCategoryTag, Task> OnCategorySelectedChangedSuccessfully { get; set; }

	public Action<TackleGearCategoryTag> OnCategorySelectedTriedToChange { get; set; }

	public TackleGearCategoriesViewModelComponent()
	{
		CategorySelectedCommand = new FAMvxAsyncCommand<TackleGearCategoryTag>(OnCategoryTappedAsync);
	}

	public async Task Initialize(ITackleGearProductListViewModel tackleGearProductListViewModel, bool includeSetups, bool landOnSetups, bool includeMostRecents, Func<IEnumerable<TackleGearCategoryTag>, Task<IEnumerable<TackleGearCategoryTag>>> categoryFilter = null)
	{
		_listViewModel = tackleGearProductListViewModel;

		var tags = new List<TackleGearCategoryTag>();
		if (includeMostRecents)
			tags.Add(TackleGearCategoryTag.CreateMostRecent());
		if (includeSetups)
			tags.Add(TackleGearCategoryTag.CreateSetups());
		tags.Add(TackleGearCategoryTag.CreateAll());
		tags.AddRange(TackleGearCategoryModel.AllCategories.Select(CreateCategoryTag));

		IEnumerable<TackleGearCategoryTag> shown = tags;
		if (categoryFilter != null)
			shown = await categoryFilter(tags) ?? tags;

		var list = shown.ToList();
		// With landOnSetups true and a Setups tag present, that tag lands; otherwise the first tab
		// does. An empty list gives a null landing tab.
		var landing = (landOnSetups ? list.FirstOrDefault(t => t.IsSetups) : null) ?? list.FirstOrDefault();
		// Selection is applied to the local list before it is copied into Categories, so the tabs
		// appear already marked.
		Select(landing, list);

		await Categories.SwitchToAsync(list, _listViewModel?.CancellationTokenSource?.Token ?? CancellationToken.None);
	}

	/// <summary>
	/// Adds a tab for a category the list does not show yet; true when one was added.
	/// </summary>
	public async Task<bool> AddCategoryIfNeededAsync(int categoryId, string categoryName, CancellationToken cancelationToken)
	{
		// Matches by category id; tags without a Category, such as All, never match.
		if (Categories.Any(c => c.Category?.Id == categoryId))
			return false;

		var tag = new TackleGearCategoryTag
		{
			Category = new IdDescription<int> { Id = categoryId, Description = categoryName }
		};
		await Categories.AddAsync(tag, cancelationToken);
		return true;
	}

	public Task SelectCategoryByAsync(int categoryId)
	{
		var tag = Categories.FirstOrDefault(c => c.Category?.Id == categoryId);
		// An id with no tab does nothing.
		return tag == null ? Task.CompletedTask : SelectCategoryByAsync(tag);
	}

	public async Task SelectCategoryByAsync(TackleGearCategoryTag category)
	{
		// Re-selecting the current tab does not call the owner, so no reload happens.
		if (category == null || Equals(category, SelectedCategory))
			return;

		Select(category, Categories);
		if (OnCategorySelectedChangedSuccessfully != null)
			await OnCategorySelectedChangedSuccessfully(SelectedCategory);
	}

	private async Task OnCategoryTappedAsync(TackleGearCategoryTag category)
	{
		try
		{
			// Runs before the equality check, so the owner hears even a tap on the tab that is
			// already selected.
			OnCategorySelectedTriedToChange?.Invoke(category);
			await SelectCategoryByAsync(category);
		}
		catch (Exception ex) when (_listViewModel != null)
		{
			// The filter means that without an owner list, the exception leaves the command.
			await _listViewModel.HandleException(ex);
		}
	}

	private void Select(TackleGearCategoryTag category, IEnumerable<TackleGearCategoryTag> tags)
	{
		// Prefers the listed instance that equals the request, so the flags and SelectedCategory
		// point at the same object. A tag that is not listed still becomes SelectedCategory, while
		// every listed tag is unselected.
		var selected = tags.FirstOrDefault(t => Equals(t, category)) ?? category;
		foreach (var tag in tags)
			tag.Selected = ReferenceEquals(tag, selected);

		SelectedCategory = selected;
	}

	private static TackleGearCategoryTag CreateCategoryTag(TackleGearCategoryModel model) =>
		new TackleGearCategoryTag
		{
			Category = new IdDescription<int> { Id = model.Id, Description = model.Name }
		};
}
