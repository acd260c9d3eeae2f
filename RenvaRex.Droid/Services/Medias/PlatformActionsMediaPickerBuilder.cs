using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.ViewModels.Medias.Helpers;

namespace RenvaRex.Droid.Services.Medias
{
	/// <summary>
	/// Android's platform actions for the media picker: none. The camera has its own buttons in
	/// the picker and library access is asked for by the system dialog, so the list gets no action
	/// items and no banner is shown, whatever the permissions.
	/// </summary>
	public class PlatformActionsMediaPickerBuilder : IPlatformActionsMediaPickerBuilder
	{
		public PlatformMediaActionBanner Banner => null;

		public void Setup(MediaSelectOptions options, IAvailableMediasViewModelComponent availableMediasViewModelComponent, ISelectedMediasViewModelComponent selectedMediasViewModelComponent)
		{
		}

		public IEnumerable<IListItem> BuildItems() => Enumerable.Empty<IListItem>();

		public void PermissionsUpdated()
		{
		}

		public void Dispose()
		{
		}
	}
}
