/*
 * Runs an avatar picker for a map mode. Prepare takes the incoming avatar as a clone, or
 * MapMode.DefaultAvatar when there is none, builds fixed icon and color lists and flags the
 * entries that match it. The two selection commands move the single selected flag in their list,
 * write the choice into that working avatar and raise SelectedAvatar so the preview rebuilds. Done
 * closes the view model through the navigation service and hands back the working avatar as its
 * result. Prepare must run before SelectedAvatar or any command is used, because they all read the
 * fields it fills.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Maps
{
	/// <summary>
	/// Takes a Parameters object through MvvmCross navigation and returns a MapModeAvatar as the
	/// close result.
	/// </summary>
	public class MapModeAvatarEditViewModel : BaseViewModel, IMvxViewModel<MapModeAvatarEditViewModel.Parameters,
		MapModeAvatar>, IMvxViewModelResult<MapModeAvatar>
	{
		#region Overrides
		/// <summary>
		/// Cancels a still-pending CloseCompletionSource only when the view is finishing, so code
		/// awaiting that task does not keep waiting after the screen is gone.
		/// </summary>
		public override void ViewDestroy(bool viewFinishing = true)
		{
			if (viewFinishing && CloseCompletionSource != null &&
				!CloseCompletionSource.Task.IsCompleted &&
				!CloseCompletionSource.Task.IsFaulted)
			{
				// TrySetCanceled returns false instead of throwing if the task completed in the
				// meantime.
				CloseCompletionSource?.TrySetCanceled();
			}

			base.ViewDestroy(viewFinishing);
		}
		#endregion
		#region View Model
		/// <summary>
		/// Holds the argument given to Prepare; it is read only within Prepare.
		/// </summary>
		Parameters _parameters;
		public class Parameters
		{
			public MapModeAvatar MapModeAvatar { get; set; }
		}

		/// <summary>
		/// Working avatar that the commands edit and Done returns; it is null until Prepare runs.
		/// </summary>
		MapModeAvatar _selectedAvatar;
		/// <summary>
		/// Builds a new preview object on every read, so raising PropertyChanged for this property
		/// is enough for bindings to pick up the current icon and color.
		/// </summary>
		public MapModeAvatarViewModel SelectedAvatar => new MapModeAvatarViewModel()
		{
			Icon = new Models.Imaging.Media() { MediaUri = _selectedAvatar.Icon.GetImageName() },
			Color = _selectedAvatar.Color.GetFAColor(),
		};
		public FAObservableCollection<MapModeAvatarImageItemViewModel> Avatars { get; private set; }
		public FAObservableCollection<MapModeAvatarColorItemViewModel> Colors { get; private set; }
		public IMvxCommand<MapModeAvatarImageItemViewModel> ItemSelectedCommand { get; }
		public IMvxCommand<MapModeAvatarColorItemViewModel> ColorSelectedCommand { get; }
		public IMvxCommand DoneCommand { get; }

		/// <summary>
		/// Null by default and set from outside; in this class only ViewDestroy acts on it.
		/// </summary>
		public TaskCompletionSource<object> CloseCompletionSource { get; set; } = null;

		public MapModeAvatarEditViewModel(ICoreServices coreServices) : base(coreServices)
		{
			ItemSelectedCommand = new FAMvxCommand<MapModeAvatarImageItemViewModel>(ItemSelected);
			ColorSelectedCommand = new FAMvxCommand<MapModeAvatarColorItemViewModel>(ColorSelected);
			DoneCommand = new FAMvxAsyncCommand(Done);

			// Title shown for this screen.
			ViewName = "Choose Avatar";
		}

		/// <summary>
		/// The parameter object itself must not be null, since its MapModeAvatar property is read
		/// without a null check.
		/// </summary>
		public void Prepare(Parameters parameter)
		{
			_parameters = parameter;

			// A null MapModeAvatar falls back to MapMode.DefaultAvatar; otherwise the clone is
			// used.
			this._selectedAvatar = _parameters.MapModeAvatar?.DeepCloneByExpressionTrees() ?? MapMode.DefaultAvatar;

			// The order of this list is the order in which the icons are shown.
			List<MapModeAvatarImageItemViewModel> avatars = new()
			{
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Default, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Default.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.FishingSpots, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.FishingSpots.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.FishingRod, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.FishingRod.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.FishingBoat, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.FishingBoat.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Trophy, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Trophy.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Marker, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Marker.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Ice, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Ice.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Kayak, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Kayak.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Diving, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Diving.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.WaterAccess, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.WaterAccess.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.CurrentLocation, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.CurrentLocation.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Bass, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Bass.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Catfish, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Catfish.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Carp, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Carp.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Billfish, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Billfish.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Grouper, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Grouper.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Cichlid, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Cichlid.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Crappie, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Crappie.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Drum, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Drum.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Flounder, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Flounder.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Gar, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Gar.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Inshore, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Inshore.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Mackerel, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Mackerel.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Perch, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Perch.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.PikeMuskie, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.PikeMuskie.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Salmon, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Salmon.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Snakehead, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Snakehead.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Snapper, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Snapper.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Suckers, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Suckers.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Sunfish, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Sunfish.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Trout, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Trout.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Tuna, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Tuna.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Walleye, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Walleye.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Crab, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Crab.GetImageName() } },
				new MapModeAvatarImageItemViewModel() { Id = MapModeAvatars.Lobster, Image = new Models.Imaging.Media() { MediaUri = MapModeAvatars.Lobster.GetImageName() } },
			};
			// Matches on the image name rather than on Id, so two icons that resolve to the same
			// image name would both be flagged as selected.
			foreach (var avatar in avatars)
			{
				avatar.IsSelected = avatar.Image.MediaUri == _selectedAvatar.Icon.GetImageName();
			}
			// First throws InvalidOperationException when the avatar's icon matches no entry; when
			// several match, the earliest in the list is tracked as selected.
			_selectedAvatarImageItemViewModel = avatars.First(a => a.IsSelected);
			Avatars = new FAObservableCollection<MapModeAvatarImageItemViewModel>(avatars);

			// Same pattern as the icon list, but for colors; the list order is the display order.
			List<MapModeAvatarColorItemViewModel> colors = new()
			{
				new MapModeAvatarColorItemViewModel() { Id = MapModeAvatarColors.Default,  Color = MapModeAvatarColors.Default.GetFAColor() },
				new MapModeAvatarColorItemViewModel() { Id = MapModeAvatarColors.CFFAB40,  Color = MapModeAvatarColors.CFFAB40.GetFAColor() },
				new MapModeAvatarColorItemViewModel() { Id = MapModeAvatarColors.C97C25E,  Color = MapModeAvatarColors.C97C25E.GetFAColor() },
				new MapModeAvatarColorItemViewModel() { Id = MapModeAvatarColors.CBE97FF,  Color = MapModeAvatarColors.CBE97FF.GetFAColor() },
				new MapModeAvatarColorItemViewModel() { Id = MapModeAvatarColors.CFD8383,  Color = MapModeAvatarColors.CFD8383.GetFAColor() },
				new MapModeAvatarColorItemViewModel() { Id = MapModeAvatarColors.CBA9C91,  Color = MapModeAvatarColors.CBA9C91.GetFAColor() },
				new MapModeAvatarColorItemViewModel() { Id = MapModeAvatarColors.C82B4FF,  Color = MapModeAvatarColors.C82B4FF.GetFAColor() },
				new MapModeAvatarColorItemViewModel() { Id = MapModeAvatarColors.C06CABE,  Color = MapModeAvatarColors.C06CABE.GetFAColor() },
				new MapModeAvatarColorItemViewModel() { Id = MapModeAvatarColors.C38F599,  Color = MapModeAvatarColors.C38F599.GetFAColor() },
				new MapModeAvatarColorItemViewModel() { Id = MapModeAvatarColors.CDCCA00,  Color = MapModeAvatarColors.CDCCA00.GetFAColor() },
			};
			foreach (var color in colors)
			{
				// Colors are matched directly by their enum Id.
				color.IsSelected = color.Id == _selectedAvatar.Color;
			}
			// Throws if the avatar's color is none of the ten listed values, so a new color value
			// must also be added here.
			_selectedAvatarColorItemViewModel = colors.First(c => c.IsSelected);
			Colors = new FAObservableCollection<MapModeAvatarColorItemViewModel>(colors);
		}

		/// <summary>
		/// Remembers the highlighted icon so that a new pick can clear the old flag without
		/// scanning Avatars.
		/// </summary>
		MapModeAvatarImageItemViewModel _selectedAvatarImageItemViewModel;
		private void ItemSelected(MapModeAvatarImageItemViewModel item)
		{
			ExecuteProtected(async () =>
			{
				// The old item is cleared and refreshed before the new one is set. When the same
				// item is tapped again, it goes false, then true, and is refreshed twice, ending
				// up selected.
				if (_selectedAvatarImageItemViewModel is not null)
				{
					_selectedAvatarImageItemViewModel.IsSelected = false;
					// Refreshes only this row in the collection instead of resetting the whole
					// list.
					await Avatars.NotifyItemRefreshedAsync(_selectedAvatarImageItemViewModel, AliveToken);
				}

				item.IsSelected = true;
				_selectedAvatarImageItemViewModel = item;

				// Stores the enum value in the working avatar, so the result Done returns carries
				// the new icon.
				this._selectedAvatar.Icon = item.Id;
				// Raised after the icon is written, so the rebuilt preview reads the new value.
				await RaisePropertyChanged(() => SelectedAvatar);

				// The new item is refreshed last, after its flag is set, so the view draws it as
				// selected.
				await Avatars.NotifyItemRefreshedAsync(item, AliveToken);
			});
		}

		/// <summary>
		/// Remembers the highlighted color entry and mirrors the icon logic above.
		/// </summary>
		MapModeAvatarColorItemViewModel _selectedAvatarColorItemViewModel;
		/// <summary>
		/// Same order as ItemSelected: clear and refresh the old entry, set the new one, update the
		/// working avatar, raise the preview, then refresh the new entry.
		/// </summary>
		private void ColorSelected(MapModeAvatarColorItemViewModel item)
		{
			ExecuteProtected(async () =>
			{
				if (_selectedAvatarColorItemViewModel is not null)
				{
					_selectedAvatarColorItemViewModel.IsSelected = false;
					await Colors.NotifyItemRefreshedAsync(_selectedAvatarColorItemViewModel, AliveToken);
				}

				item.IsSelected = true;
				_selectedAvatarColorItemViewModel = item;

				// Writes the chosen color into the working avatar.
				this._selectedAvatar.Color = item.Id;
				await RaisePropertyChanged(() => SelectedAvatar);

				await Colors.NotifyItemRefreshedAsync(item, AliveToken);
			});
		}

		/// <summary>
		/// Returns the task so the async command can await the close, which passes _selectedAvatar
		/// as the navigation result.
		/// </summary>
		private Task Done()
		{
			return ExecuteProtected(async () =>
			{
				await NavigationService.Close(this, _selectedAvatar);
			});
		}
		#endregion
	}

	/// <summary>
	/// Holds one optional map mode category; because the property is nullable, a result can carry
	/// no category.
	/// </summary>
	public class CategoryResult
	{
		public MapModeCategory? Category { get; set; }
	}
}
