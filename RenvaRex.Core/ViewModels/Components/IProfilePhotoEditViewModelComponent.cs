/*
 * Photo editing specialised to IProfilePhoto models, with a settable ProfilePhoto media.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Components;

public interface IProfilePhotoEditViewModelComponent : IPhotoEditViewModelComponent<IProfilePhoto>
{
    Media ProfilePhoto { get; set; }
}
