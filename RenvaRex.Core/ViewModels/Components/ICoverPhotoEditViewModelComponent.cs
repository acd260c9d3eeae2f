/*
 * Extends photo editing for ICoverPhoto with a settable, nullable cover photo media.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Components;

public interface ICoverPhotoEditViewModelComponent : IPhotoEditViewModelComponent<ICoverPhoto>
{
    Media? CoverPhoto { get; set; }
}
