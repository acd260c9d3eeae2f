/*
 * Holds a fish species row's display data. Only IsSelected notifies bound views of changes; the
 * other properties are plain and raise no notice when set.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Lists.Items.FishSpecies;
/// <summary>
/// A fish species row that can be ticked and opens the species details.
/// </summary>
public class SelectableFishSpeciesListItem : MvxNotifyPropertyChanged, IFishSpeciesListItem, ISelectableListItem, IDetailsNavigationListItem
{
	private bool _isSelected;

	public string Id { get; set; }

	public AttributedText Name { get; set; }

	public string? FishSubtitle { get; set; }

	public Media? Photo { get; set; }

	public bool IsSelected
	{
		get => _isSelected;
		// SetProperty raises PropertyChanged only when the new value differs from the stored one.
		set => SetProperty(ref _isSelected, value);
	}

	/// <summary>
	/// Starts false, unlike SelectableTextListItem, which starts true.
	/// </summary>
	public bool IsSelectionEnabled { get; set; }

	public IMvxCommand<IListItem> ShowDetailsCommand { get; set; }
}
