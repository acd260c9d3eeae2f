/*
 * Bindable map-mode list entry with text, an avatar, badge and save state, and commands that its
 * owner assigns. The selection, style, VIP badge and save properties raise property-change
 * notifications, while the other properties are plain. Equals and GetHashCode both use the id,
 * title, subtitle, avatar and three flags.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class MapModeItemViewModel : MvxNotifyPropertyChanged, IListItem, IId, IListItemEqual
{
	private bool _isSelected;
	private bool _showVipBadge;
	private bool _showSave;
	private SelectableItemStyle? _style;

	public string Id { get; set; }

	public string Title { get; set; }

	public string Subtitle { get; set; }

	public string Category { get; set; }

	public MapModeAvatarViewModel Avatar { get; set; }

	public string SaveLabel { get; set; }

	public bool IsSelected
	{
		get => _isSelected;
		set
		{
			SetProperty(ref _isSelected, value);
			// Style is rewritten on every set, even when the value is unchanged, so true gives
			// Selected and false gives Unselected. A Style set directly lasts only until the next
			// IsSelected assignment.
			Style = value ? SelectableItemStyle.Selected : SelectableItemStyle.Unselected;
		}
	}

	public SelectableItemStyle? Style
	{
		get => _style;
		set => SetProperty(ref _style, value);
	}

	public bool ShowVipBadge
	{
		get => _showVipBadge;
		set => SetProperty(ref _showVipBadge, value);
	}

	public bool ShowSave
	{
		get => _showSave;
		set => SetProperty(ref _showSave, value);
	}

	public IMvxCommand ShowMenuCommand { get; set; }

	public IMvxCommand SaveCommand { get; set; }

	public IMvxCommand ShowDetailsCommand { get; set; }

	public string IdentityName { get; set; }

	public Media IdentityImage { get; set; }

	public override int GetHashCode()
	{
		return (Id?.GetHashCode() ?? 0) + (Title?.GetHashCode() ?? 0) + (Subtitle?.GetHashCode() ?? 0) + (Avatar?.GetHashCode() ?? 0) + IsSelected.GetHashCode() + ShowVipBadge.GetHashCode() + ShowSave.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		if (obj is not MapModeItemViewModel model)
		{
			return false;
		}

		// Avatars are compared by Icon and Color rather than by reference, so a null Avatar equals
		// an avatar whose Icon and Color are both null. Category, SaveLabel, the identity fields
		// and the commands are ignored.
		return
			Id == model.Id &&
			Title == model.Title &&
			Subtitle == model.Subtitle &&
			Avatar?.Icon == model.Avatar?.Icon &&
			Avatar?.Color == model.Avatar?.Color &&
			IsSelected == model.IsSelected &&
			ShowVipBadge == model.ShowVipBadge &&
			ShowSave == model.ShowSave;
	}
}
