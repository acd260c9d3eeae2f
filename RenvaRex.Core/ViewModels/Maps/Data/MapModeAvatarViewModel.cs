/*
 * Avatar made of an icon Media and an FAColor, which MapModeItemViewModel.Equals compares field by
 * field.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class MapModeAvatarViewModel
{
	public Media Icon { get; set; }

	public FAColor Color { get; set; }
}
