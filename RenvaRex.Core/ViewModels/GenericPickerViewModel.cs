/*
 * Picker screen over a fixed list of PickerEntity options passed in Parameters, which returns the
 * chosen entities as its navigation result. Prepare sorts the options and builds the list items
 * and preselected items into pending lists. Initialize then loads those lists into Items and
 * SelectedItems, so Prepare must run first. Choosing closes the screen through ClosePicker, either
 * from a single-pick tap or from DoneCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels
{
	public class GenericPickerViewModel : FAListViewModel, IMvxViewModel<GenericPickerViewModel.Parameters, IList<PickerEntity>>
	{
		public string Heading
		{
			get => _heading;
			set => SetProperty(ref _heading, value, () => Heading);
		}

		public string RightButton
		{
			get => _rightButton;
			set => SetProperty(ref _rightButton, value, () => RightButton);
		}
		private string _heading = string.Empty;
		private string _rightButton = Strings.GetString("Done");

		public IMvxAsyncCommand DoneCommand { get; }

		IListItemBuilder _listItemBuilder;

		public GenericPickerViewModel(
			ICoreServices coreServices,
			IListItemBuilder listItemBuilder,
			IMvxHelper mvxHelper,
			IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent) : 
			base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
		{
			_listItemBuilder = listItemBuilder;
			DoneCommand = new FAMvxAsyncCommand(Done);
		}

		async Task Done()
		{
			await ClosePicker(SelectedItems);
		}

		protected override async Task ClosePicker(IEnumerable<FAListDataItem> dataItems) 
		{
			_cancellationTokenSource?.Cancel();
			List<PickerEntity> pickerEntities = new List<PickerEntity>();

			if(ListMode == ListMode.SinglePick)
			{
				// Single requires exactly one item here; single-pick taps pass a one-element list.
				var item = dataItems.Single();
				var entity = new PickerEntity { Id = item.Id, Description = item.Title, Photo = item.PrimaryImage?.Image };
				pickerEntities.Add(entity);

				await NavigationService.Close(this, pickerEntities);
			}
			else
			{
				// In multi-pick the result is built from SelectedItems, whatever dataItems holds.
				foreach (var item in SelectedItems)
				{
					pickerEntities.Add(new PickerEntity { Id = item.Id, Description = item.Title, Photo = item.PrimaryImage?.Image });
				}
				await NavigationService.Close(this, pickerEntities);
			}
		}

		public void Prepare(Parameters parameter)
		{
			ListMode = parameter.ListMode;

			_pickerEntities = parameter.Options.ToList();
			// Options are sorted case-insensitively by Description, so Alpha, beta and Gamma
			// appear in that order whatever their input order.
			_pickerEntities.Sort((x, y) => string.Compare(x.Description, y.Description, StringComparison.OrdinalIgnoreCase));

			FAListDataItem itemSelected = null;
			_prepareItems = new List<IFAItem>();
			_prepareSelectedItems = new List<FAListDataItem>();

			foreach (var entity in _pickerEntities)
			{
				// An option starts selected when any SelectedOptions entry has the same Id, and a
				// null SelectedOptions selects none.
				itemSelected = _listItemBuilder.BuildDataItem(entity, ListMode, parameter.SelectedOptions?.Any(e => e.Id == entity.Id) ?? false);

				// Only multi-pick preselections go into SelectedItems. In single-pick the item is
				// only marked, since a tap closes the picker.
				if (itemSelected.IsSelected && ListMode == ListMode.MultiPick)
				{
					_prepareSelectedItems.Add(itemSelected);
				}

				_prepareItems.Add(itemSelected);
			}

			// All options are loaded at once, so paging never requests more.
			ReachedDataEnd = true;
			ViewName = string.IsNullOrEmpty(parameter.Title) ? "Select" : parameter.Title;
		}

		public override async Task Initialize()
		{
			// The null checks cover Initialize running without a prior Prepare.
			if (_prepareItems != null)
			{
				await Items.SwitchToAsync(_prepareItems, _cancellationTokenSource.Token);
			}

			if (_prepareSelectedItems != null)
			{
				await SelectedItems.SwitchToAsync(_prepareSelectedItems, _cancellationTokenSource.Token);
			}
		}

		List<PickerEntity> _pickerEntities;
		List<IFAItem> _prepareItems;
		List<FAListDataItem> _prepareSelectedItems;

		public class Parameters
		{
			public IReadOnlyList<PickerEntity> Options { get; set; }
			public IReadOnlyList<PickerEntity> SelectedOptions { get; set; }
			public ListMode ListMode { get; set; }
			public string Title { get; set; }
		}
	}

	/// <summary>
	/// Plain option record; Id is the value that selection matching compares.
	/// </summary>
	public class PickerEntity
	{
		public string Id { get; set; }
		public string Description { get; set; }	
		public Models.Imaging.Media Photo { get; set; }
	}
}
