/*
 * Validates media against the options given to Setup. It can check one media alone, a new media
 * against the current collection before adding it, or a whole collection afterwards.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public interface IMediaValidationService
{
    void Setup(MediaValidationOptions options);
    Task<MediaValidation> ValidateMedia(Media media);
    Task<MediaCollectionValidation> PreValidateMedia(IReadOnlyList<Media> currentMedias, Media newMedia);
    Task<MediaCollectionValidation> PostValidateMedias(IReadOnlyList<Media> medias);
}
