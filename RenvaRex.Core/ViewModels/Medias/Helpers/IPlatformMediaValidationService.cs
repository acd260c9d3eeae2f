/*
 * A platform-specific check of one media that returns the shared MediaValidation type.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public interface IPlatformMediaValidationService
{
    Task<MediaValidation> ValidateMedia(Media media);
}
