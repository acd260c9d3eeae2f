/*
 * Describes a reusable waypoints list component that takes parameters, a master cancellation token
 * and a target location, has init and deinit calls, and loads pages into an observable item
 * collection. Commands and labels cover paging, filters, ordering, selection, export, import,
 * deletion and the VIP overlay. The enum sets how the list is used.
 */
namespace RenvaRex.Core.ViewModels.Waypoints.Components;

using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;

/// <summary>
/// View is the first member, so default(WaypointsListMode) is View.
/// </summary>
public enum WaypointsListMode
{
	View,

	Export,

	Picker,

	EmbeddedSelection
}

public interface IWaypointsViewModelComponent
{
	IMessageViewModelComponent MessageViewModelComponent { get; }

	IImpressionTrackerViewModelComponent ImpressionTrackerViewModelComponent { get; }

	IMediaSizeService ImageSizeService { get; }

	void SetParameters(WaypointsViewModelComponent.Parameters parameters);

	void SetMasterToken(CancellationToken aliveToken);

	void EnsureInitialized();

	void Deinitialize();

	/// <summary>
	/// loadBigPage defaults to false, so LoadAsync() requests the normal page size.
	/// </summary>
	Task LoadAsync(bool loadBigPage = false);

	IMvxAsyncCommand PaginateCommand { get; }

	IMvxAsyncCommand ChangeFiltersCommand { get; }

	IMvxAsyncCommand ChangeListOrderCommand { get; }

	IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }

	IMvxAsyncCommand ShowMapCommand { get; }

	IMvxAsyncCommand ShowVipCommand { get; }

	IMvxAsyncCommand ShowSelectionScreenCommand { get; }

	IMvxAsyncCommand ExportCommand { get; }

	IMvxAsyncCommand ImportCommand { get; }

	IMvxAsyncCommand DeleteCommand { get; }

	IMvxAsyncCommand SelectAllCommand { get; }

	IMvxAsyncCommand ReloadCommand { get; }

	FAObservableCollection<IListItem> Items { get; }

	string SelectedLabel { get; }

	string ShowingLabel { get; }

	string SelectAllLabel { get; }

	bool IsLoadingListData { get; }

	bool HasSelectedAll { get; }

	bool ShowVIPOverlay { get; }

	bool IsEmpty { get; }

	bool IsExportMode { get; }

	bool ShowBottomButtons { get; }

	bool ShowImportButton { get; }

	bool HasFiltersApplied { get; }

	string SortingText { get; }

	void SetTargetLocation(Coordinate targetLocation);

	/// <summary>
	/// Nullable and settable, so it may be left unset; when set, it gets the chosen entity as an
	/// IReadonlyEntity.
	/// </summary>
	Func<IReadonlyEntity, Task>? OnItemSelectedOnSelectMode { get; set; }
}
