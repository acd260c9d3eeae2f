/*
 * Builds the platform action items for the media picker, using the available and selected media
 * components passed to Setup. It is notified of permission changes through PermissionsUpdated.
 */
using System.Collections.Generic;
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public interface IPlatformActionsMediaPickerBuilder
{
    PlatformMediaActionBanner Banner { get; }
    void Setup(MediaSelectOptions options, IAvailableMediasViewModelComponent availableMediasViewModelComponent, ISelectedMediasViewModelComponent selectedMediasViewModelComponent);
    IEnumerable<IListItem> BuildItems();
    void PermissionsUpdated();
    void Dispose();
}
