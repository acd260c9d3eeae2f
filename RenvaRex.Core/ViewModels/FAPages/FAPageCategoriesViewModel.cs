/*
 * Lets the user pick category tags for a page from a fixed, grouped list and keeps the page's Tags
 * in step with the checked rows. Prepare builds the option groups and loads the page's existing
 * tags, title-cased, as the current selection. Initialize then fills Items with one header row per
 * group followed by checkbox rows, preceded by any selected tag found in no group. Each tap goes
 * through ItemSelected, which edits the selection, re-syncs every row's check state and writes the
 * list back to the page. In create mode Next moves on to photo upload. In edit mode Done closes
 * the navigation group, and the view may only close while a row is checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.FAList;
using MvvmCross.Commands;
using RenvaRex.Core.Services;
using RenvaRex.Core.Models.Text;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FAPages
{
	public class FAPageCategoriesViewModel : BaseViewModel, IMvxViewModel<FAPageCategoriesViewModel.Parameters>
	{
		private FAPage _faPage;
		private Mode _mode;
		/// <summary>
		/// Maps each group heading to its option titles; keys become header rows and each value
		/// becomes a selectable row whose Id and Title are that text.
		/// </summary>
		private Dictionary<string, List<string>> _options;
		private bool _hideSelectedView = true;
		/// <summary>
		/// Titles of the checked rows. Once UpdateModelAndNext runs, this is the same list instance
		/// as the page's Tags, so later Add and Remove calls change the page too.
		/// </summary>
		private List<string> _selectedItems;
		private readonly ITextFormatter _textFormatter;

		public List<string> SelectedItems
		{
			get => _selectedItems;
			set
			{
				// Replacing the whole list re-syncs every row's checkmark and then pushes the new
				// list to the page.
				SetProperty(ref _selectedItems, value);
				RebuildItemList();
				UpdateModelAndNext();
			}
		}

		public FAObservableCollection<IFAItem> Items { get; } = new FAObservableCollection<IFAItem>();

		public IMvxAsyncCommand NextCommand { get; }

		public IMvxCommand DoneCommand { get; }

		public IMvxCommand ItemSelectedCommand { get; }

		public bool HideNextButton { get; private set; }

		public bool HideSelectedView
		{
			get => _hideSelectedView;
			set {
				SetProperty(ref _hideSelectedView, value);
			}
		}

		public bool IsEditing => _mode == Mode.Edit;

		public string Subtitle { get; set; }

		public FAPageCategoriesViewModel(ICoreServices coreServices, ITextFormatter textFormatter, IMvxHelper mvxHelper) : base(coreServices)
		{
			_textFormatter = textFormatter;
			// Next and Done share one predicate, so both are enabled only while at least one
			// category row is checked.
			NextCommand = new FAMvxAsyncCommand(NextAsync, CanExecuteNext);
			DoneCommand = new FAMvxCommand(Done, CanExecuteNext);
			ItemSelectedCommand = new FAMvxCommand<IFAItem>(ItemSelected);
		}

		public void Prepare(Parameters parameter)
		{
			_options = new Dictionary<string, List<string>>()
			{
				["Club"] = new List<string>()
				{
					"Club - Boating",
					"Club - Diving",
					"Club - Fishing",
					"Club - Kayak",
					"Club - Sailing",
					"Club - Yacht",
					"Club - Other"
				},
				["Retail"] = new List<string>()
				{
					"Retail - Apparel",
					"Retail - Eyewear",
					"Retail - Bait - Dead",
					"Retail - Bait - Live",
					"Retail - Boating",
					"Retail - Diving",
					"Retail - Electronics",
					"Retail - Fishing",
					"Retail - Fishing Line",
					"Retail - Fishing Lures",
					"Retail - Outfitter",
					"Retail - Rods & Reel",
					"Retail - Terminal Tackle",
					"Retail - Other",
				},
				["Service Business"] = new List<string>()
				{
					"Service - Boat Cleaning",
					"Service - Boat Repair",
					"Service - Boat Storage",
					"Service - Camp Grounds",
					"Service - Charter Boat",
   					"Service - Fishing Guide",
					"Service - Gas Station",
					"Service - Lodging/Resorts",
					"Service - Marina",
					"Service - Motor Repair",
					"Service - Pier/Dock/Lifts Repair",
					"Service - Propeller Repair",
					"Service - Rod/Reel Repair",
					"Service - Restaurant / Bar",
					"Service - Taxidermy",
					"Service - Tournaments",
					"Service - Rentals (Boats, Kayaks)",
					"Service - Other"
				},
				["Manufacturers"] = new List<string>()
				{
					"Manufacturer - Apparel - Technical",
					"Manufacturer - Apparel - Lifestyle",
					"Manufacturer - Eyewear",
					"Manufacturer - Footwear",
					"Manufacturer - Boats",
					"Manufacturer - Electronics",
					"Manufacturer - Fishing Accessories",
					"Manufacturer - Fishing Baits",
					"Manufacturer - Fishing Lures",
					"Manufacturer - Fishing Line",
					"Manufacturer - Fishing Rods & Reels",
					"Manufacturer - Fishing Terminal Tackle",
					"Manufacturer - Tackle Management",
					"Manufacturer - Kayaks",
					"Manufacturer - Power Poles",
					"Manufacturer - Motors",
					"Manufacturer - Other"
				},
				["Media"] = new List<string>()
				{
					"Media - Books",
					"Media - Magazine",
					"Media - Podcast",
					"Media - Radio",
					"Media - TV",
					"Media - Website Blogs",
					"Media - Software"
				},
				["Misc."] = new List<string>()
				{
					"Misc - Chamber of Commerce",
					"Misc - Conservation Organization",
					"Misc - Federal Government",
					"Misc - State Government",
					"Misc - Tourist Infomation",
					"Misc - Other"
				}
			};
			// Existing tags pass through the text formatter so they use the same casing as the
			// option titles they are compared with; a page with null Tags starts with an empty
			// selection.
			_selectedItems = parameter.FAPage.Tags?.Select(_textFormatter.ToTitleCase).ToList() ?? new List<string>();
			_faPage = parameter.FAPage;
			_mode = parameter.Mode;
			// The summary of selected items starts hidden when nothing is selected.
			HideSelectedView = _selectedItems?.Count == 0;
			// In edit mode Next is hidden and the user leaves through Done instead.
			HideNextButton = parameter.Mode == Mode.Edit;
			ViewName = "Select Services";
			Subtitle = "Select main service and more";
		}

		public override async Task Initialize()
		{
			await base.Initialize();
			// Runs after Prepare because CreateOptionsList reads both the groups and the selection
			// built there.
			await Items.SwitchToAsync(CreateOptionsList(), AliveToken);
		}

		/// <summary>
		/// Reads the rows' IsSelected flags rather than the selection list, so it is only current
		/// after RebuildItemList has run.
		/// </summary>
		private bool CanExecuteNext() => Items.OfType<FAListDataItem>().Any(c => c.IsSelected);

		private async Task NextAsync()
		{
			await NavigationService.Navigate<FAPageCreatePhotoUploadViewModel, FAPageCreatePhotoUploadViewModel.Parameters>(new FAPageCreatePhotoUploadViewModel.Parameters { FAPage = _faPage });
		}

		private void Done()
		{
			NavigationService.ChangePresentation(new CloseNavigationGroupPresentationHint());
		}

		public override Task<bool> CanViewCloseAsync()
		{
			// Closing is always allowed while creating; while editing it is blocked until at least
			// one category is checked.
			if (!IsEditing) {
				return Task.FromResult(true);
			} else {
				return Task.FromResult(CanExecuteNext());
			}
		}

		private void RebuildItemList()
		{
			// Header rows are skipped, and every data row, including extra rows for tags found in
			// no group, takes its state from membership in the selection.
			foreach (var item in Items.OfType<FAListDataItem>())
				item.IsSelected = _selectedItems.Contains(item.Title);
		}

		private void UpdateModelAndNext()
		{
			_faPage.Tags = _selectedItems;

			HideSelectedView = _selectedItems?.Count == 0;
			// Done is re-evaluated directly, while Next is re-queried through a property-change
			// notice on the command.
			DoneCommand.RaiseCanExecuteChanged();

			RaisePropertyChanged(() => NextCommand);
		}

		private void ItemSelected(IFAItem item)
		{
			if (item is FAListDataItem dataItem)
			{
				// A tap toggles the row, so the wanted state is the opposite of its current one.
				var itemChecked = !dataItem.IsSelected;

				// Acts only when the selection disagrees with the wanted state, so no duplicate is
				// added. Example: an unchecked row whose title is absent gives itemChecked true
				// and Contains false, so the title is added.
				if (_selectedItems.Contains(dataItem.Title) != itemChecked)
				{
					if (itemChecked)
						_selectedItems.Add(dataItem.Title);
					else
						_selectedItems.Remove(dataItem.Title);

					RebuildItemList();
					UpdateModelAndNext();

					// The list instance is unchanged, so bindings to SelectedItems are notified by
					// hand.
					RaisePropertyChanged(() => SelectedItems);
				}
			}
		}

		private IEnumerable<IFAItem> CreateOptionsList()
		{
			// A single components list is shared by every data row.
			var components = new List<FAListItemComponent>
			{
				FAListItemComponent.Title,
				FAListItemComponent.MultiselectCheckbox
			};

			// Selected tags found in none of the groups come first, already checked and without an
			// Id, so the user can still uncheck them.
			foreach (var option in _selectedItems.Except(_options.SelectMany(c => c.Value)))
			{
				yield return new FAListDataItem
				{
					Title = option,
					Components = components,
					IsSelected = true
				};
			}

			// Each group yields its header and then its options, each checked when its title is in
			// the selection.
			foreach (var kv in _options)
			{
				yield return new FAListHeaderItem
				{
					Title = kv.Key
				};

				foreach (var option in kv.Value)
				{
					yield return new FAListDataItem
					{
						Id = option,
						Title = option,
						Components = components,
						IsSelected = _selectedItems.Contains(option)
					};
				}
			}
		}

		public class Parameters
		{
			public FAPage FAPage { get; set; }

			public Mode Mode { get; set; }
		}

		/// <summary>
		/// Create shows the Next button, and Edit hides it and makes closing depend on a checked
		/// category.
		/// </summary>
		public enum Mode
		{
			Create,
			Edit
		}
	}
}
