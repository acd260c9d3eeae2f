/*
 * A pickable media list item that wraps one Media. Callers can change its validity, selection and
 * position.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public interface IMediaPickerItem : IListItem
{
    Media Media { get; }

    bool IsNewlyAdded { get; }
    bool IsInvalid { get; }
    bool IsValid { get; set; }
    bool IsSelected { get; set; }
    int Position { get; set; }
    bool CanEdit { get; }
}
