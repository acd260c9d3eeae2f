/*
 * Checks whether media can be used. Only a video with a LocalVideoItem is tested, by asking
 * VideoLoader whether the player can prepare it. A failure gives Result Other with a user-facing
 * message. Everything else, including photos and videos without a local item, is reported as
 * MediaOk.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.ViewModels.Medias.Helpers;
using RenvaRex.Droid.Services.MediaUploader.Helpers;
using File = Java.IO.File;
using Media = RenvaRex.Core.Models.Imaging.Media;

namespace RenvaRex.Droid.Services.Medias
{
    public class PlatformMediaValidationService : IPlatformMediaValidationService
    {
        public async Task<MediaValidation> ValidateMedia(Media media)
        {
            if (media is { IsVideo: true, LocalVideoItem: not null } && 
                !await VideoLoader.CanPrepareVideo(Application.AppContext, media))
            {
                return new MediaValidation
                {
                    Result = MediaValidationResult.Other,
                    Message = new MediaValidationMessage
                    {
                        Body = "We can't read this video format."
                    }
                };
            }
            
            return new MediaValidation
            {
                Result = MediaValidationResult.MediaOk
            };
        }
    }
}
