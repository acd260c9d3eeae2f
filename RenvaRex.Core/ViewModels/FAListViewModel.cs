/*
 * Abstract list view model that holds the displayed Items and the SelectedItems, and routes each
 * item tap by ListMode: it shows detail when not picking, closes at once with the tapped item, or
 * toggles the item's selection. Subclasses supply data loading, detail navigation and picker
 * closing through the virtual RequestMoreData, ShowDetail and ClosePicker, which do nothing here.
 * Every collection update uses one cancellation token source linked to AliveToken. That source is
 * cancelled before a single-pick close or through CancelOperations. Exceptions from protected
 * execution are mapped to handlers that alert and log where needed and remove placeholder items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.Models;
using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels
{
	public abstract class FAListViewModel : BaseViewModel, IFAListViewModel
	{
		/// <summary>
		/// Search results default to the same collection as Items. When a subclass overrides this,
		/// selection changes are mirrored into both collections.
		/// </summary>
		public virtual FAObservableCollection<IFAItem> SearchItems => Items;
		public FAObservableCollection<IFAItem> Items { get; } = new FAObservableCollection<IFAItem>();
		public FAObservableCollection<FAListDataItem> SelectedItems { get; } = new FAObservableCollection<FAListDataItem>();
		public bool ReachedDataEnd { get => _reachedDataEnd; set => SetProperty(ref _reachedDataEnd, value); }
		public bool HasAnySelectedItems { get => _hasAnySelectedItems; set => SetProperty(ref _hasAnySelectedItems, value); }
		public ListMode ListMode { get; protected set; } = ListMode.NoPick;
		public bool IsPicker => ListMode != ListMode.NoPick;
		public ITMvxInteraction ToggleSelectedInteraction { get; set; }
		public System.Threading.Tasks.TaskCompletionSource<object> CloseCompletionSource { get; set; }

		protected string _paginationToken = null;
		/// <summary>
		/// Starts true, so paging does nothing until a subclass resets it after loading data.
		/// </summary>
		protected bool _reachedDataEnd = true;
		protected virtual string MessageIcon => null;
		/// <summary>
		/// By default only single-pick lists close on the first tap, so the SinglePick toggle path
		/// below is reached only if a subclass overrides this.
		/// </summary>
		protected virtual bool ShouldCloseOnItemSelected => ListMode == ListMode.SinglePick;
		protected CancellationTokenSource _cancellationTokenSource = null;
		protected bool _hasAnySelectedItems = false;

		public IMvxAsyncCommand<FAListDataItem> ShowDetailCommand { get; private set; }
		public IMvxAsyncCommand RequestMoreDataCommand { get; private set; }
		public IMvxAsyncCommand<IFAItem> ItemSelectedCommand { get; private set; }

		public IImpressionTrackerViewModelComponent ImpressionTrackerViewModelComponent { get; }

		public FAListViewModel(
			ICoreServices coreServices,
			IMvxHelper mvxHelper,
			IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent) : base(coreServices)
		{
			// Linked so that work stops both when AliveToken is cancelled and when this source is
			// cancelled directly.
			_cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

			ImpressionTrackerViewModelComponent = impressionTrackerViewModelComponent;

			ItemSelectedCommand = new FAMvxAsyncCommand<IFAItem>(ItemSelected);
			RequestMoreDataCommand = new FAMvxAsyncCommand(() => RequestMoreData(), requiresNetworkAccess: true);
			ShowDetailCommand = new FAMvxAsyncCommand<FAListDataItem>(ShowDetail);
			ToggleSelectedInteraction = mvxHelper.CreateInteraction();
			ImpressionTrackerViewModelComponent.Initialize(GetType().Name);

			// Each handler removes placeholder items from Items, so a failed or cancelled load
			// leaves no loading rows. The general Exception handler also shows a no-network or
			// general error alert and logs the exception.
			ProtectedExecuter.DefaultExceptionActionsDictionary = new Dictionary<Type, Func<Exception, Task>>
			{
				{
					typeof(OperationCanceledException), async (ex) =>
					{
						await Items.RemoveItemsAsync(c => c is FAListPlaceholderItem, _cancellationTokenSource.Token);
					}
				}
				,
				{
					typeof(TaskCanceledException), async (ex) =>
					{
						await Items.RemoveItemsAsync(c => c is FAListPlaceholderItem, _cancellationTokenSource.Token);
					}
				},
				{
					typeof(Exception), async (ex) =>
					{
						if (ex is NoNetworkConnectionException)
						{
							UserInteraction.LowPriorityAlert(Strings.Common_NoNetwork, AlertLength.Long);
						}
						else
						{
							UserInteraction.LowPriorityAlert(Strings.Common_GeneralAppError, AlertLength.Long);
						}

						Log.Exception(ex);
						await Items.RemoveItemsAsync(c => c is FAListPlaceholderItem, _cancellationTokenSource.Token);
					}
				}
			};
		}

		protected virtual async Task ItemSelected(IFAItem item)
		{
			// Items that are not FAListDataItem, or that have no Id, are ignored.
			if (item is FAListDataItem faDataListItem && !string.IsNullOrEmpty(faDataListItem.Id))
			{
				if (ShouldCloseOnItemSelected)
				{
					await SelectedItems.AddAsync(faDataListItem, _cancellationTokenSource.Token);
					// Cancelling before closing stops further list work with this token while the
					// picker closes.
					_cancellationTokenSource?.Cancel();
					await ClosePicker(new List<FAListDataItem>() { faDataListItem });
				}
				else if (ListMode != ListMode.NoPick)
				{
					// Computed before the single-pick reset clears IsSelected, so tapping an item
					// that is already selected ends with nothing selected.
					bool newSelectionValue = !faDataListItem.IsSelected;

					if (ListMode == ListMode.SinglePick)
					{
						Items.OfType<FAListDataItem>().ToList().ForEach(i => i.IsSelected = false);
						SearchItems?.OfType<FAListDataItem>().ToList().ForEach(i => i.IsSelected = false);
						await SelectedItems.SwitchToAsync(new List<FAListDataItem>(), _cancellationTokenSource.Token);
					}

					// Matching goes through IsEqual, so every entry with the same Id in Items and
					// SearchItems gets the new state.
					foreach (var article in Items.Where(i => IsEqual((i as FAListDataItem), faDataListItem)).Select(i => i as FAListDataItem))
					{
						article.IsSelected = newSelectionValue;
					}

					foreach (var article in SearchItems?.Where(i => IsEqual((i as FAListDataItem), faDataListItem)).Select(i => i as FAListDataItem) ?? Enumerable.Empty<FAListDataItem>())
					{
						article.IsSelected = newSelectionValue;
					}

					if (newSelectionValue)
					{
						await SelectedItems.AddRangeAsync(new List<FAListDataItem>() { faDataListItem }, _cancellationTokenSource.Token);
					}
					else
					{
						await SelectedItems.RemoveItemsAsync(i => IsEqual(i, faDataListItem), _cancellationTokenSource.Token);
					}

					HasAnySelectedItems = SelectedItems.Any();

					// Raised after the collections are updated, so the view can react to the new
					// selection.
					ToggleSelectedInteraction.Raise();
				}
				else
				{
					await ShowDetail(faDataListItem);
				}
			}
		}

		protected virtual bool IsEqual(FAListDataItem a, FAListDataItem b)
		{
			// Compares by Id only, and two null items also count as equal.
			return a?.Id == b?.Id;
		}

		protected virtual Task RequestMoreData()
		{
			return ExecuteProtected(async () =>
			{
				// Once the end is reached, further requests return without calling the loading
				// overload.
				if (ReachedDataEnd)
					return;

				await RequestMoreData(_cancellationTokenSource.Token);
			});
		}

		protected virtual async Task ShowInlineError(Exception ex)
		{
			// Both branches add a single message item with MessageIcon. They differ only in the
			// text, which depends on whether the failure was a lost network connection.
			if (ex is NoNetworkConnectionException)
			{
				await Items.AddRangeAsync(new List<IFAItem>
				{
					new FAListMessageItem
					{
						Title = Resources.Strings.NoNetworkMessage,
						Image=MessageIcon
					}

				}, _cancellationTokenSource.Token, i => i is FAListPlaceholderItem);
			}
			else
			{
				await Items.AddRangeAsync(new List<IFAItem>
				{
					new FAListMessageItem
					{
						Title = Resources.Strings.GeneralServerErrorMessage,
						Image=MessageIcon
					}

				}, _cancellationTokenSource.Token, i => i is FAListPlaceholderItem);
			}
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			// A finishing view cancels a still-pending CloseCompletionSource, so anything awaiting
			// it is not left waiting.
			if(viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted) {
				CloseCompletionSource?.TrySetCanceled();
			}

			base.ViewDestroy(viewFinishing);
		}

		public void CancelOperations()
		{
			_cancellationTokenSource.Cancel();
		}

		protected virtual Task ClosePicker(IEnumerable<FAListDataItem> dataItems)
		{
			return Task.FromResult(0);
		}

		protected virtual Task ShowDetail(FAListDataItem item)
		{
			return Task.FromResult(0);
		}

		protected virtual Task RequestMoreData(CancellationToken cancellationToken)
		{
			return Task.FromResult(0);
		}
	}
}
