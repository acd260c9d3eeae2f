/*
 * Checks media against the options given to Setup, which fall back to a default set when null is
 * passed. ValidateMedia checks one media's kind and length, PreValidateMedia checks the count
 * before one is added, and PostValidateMedias runs ValidateMedia over a list and stops at the
 * first failure. Every result is built at once and returned as an already finished task.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// Checks media against the picker's options: the kinds allowed, the longest video and how many
/// media may be chosen.
/// </summary>
public class MediaValidationService : IMediaValidationService
{
    private MediaValidationOptions _options = new MediaValidationOptions();

    public void Setup(MediaValidationOptions options)
    {
        _options = options ?? new MediaValidationOptions();
    }

    public Task<MediaValidation> ValidateMedia(Media media)
    {
        // A null media fails with no message.
        if (media == null)
        {
            return Task.FromResult(Invalid(MediaValidationResult.Other, null));
        }

        // Because && binds tighter than ||, this refuses a video when videos are off, or a
        // non-video that is not a Giphy item when images are off; Giphy items always pass the kind
        // check.
        if (media.IsVideo && !_options.AllowVideos || !media.IsVideo && media.Type != MediaTypes.Giphy && !_options.AllowImages)
        {
            return Task.FromResult(Invalid(MediaValidationResult.Other, Strings.PleaseSelectAPhotoOrVideo));
        }

        var maxDuration = _options.MaxDuration;
        // The duration is compared in seconds, and only when a positive maximum is set.
        if (media.IsVideo && maxDuration is { TotalSeconds: > 0 } && media.Duration > maxDuration.Value.TotalSeconds)
        {
            // The maximum is shown in whole minutes rounded up: 90 seconds is shown as 2.
            var minutes = (int)System.Math.Ceiling(maxDuration.Value.TotalMinutes);
            return Task.FromResult(Invalid(MediaValidationResult.VideoLongDuration, string.Format(Strings.TheSelectedVideoIsLongerThanXMinutes, minutes)));
        }

        return Task.FromResult(new MediaValidation { Result = MediaValidationResult.MediaOk, IsDismissable = true });
    }

    /// <summary>
    /// A new media is refused once the selection holds as many as may be chosen.
    /// </summary>
    public Task<MediaCollectionValidation> PreValidateMedia(IReadOnlyList<Media> currentMedias, Media newMedia)
    {
        // Only select options carry a count limit; other options, or a limit of zero, allow any
        // number.
        var maxMedias = (_options as MediaSelectOptions)?.MaxMedias ?? 0;
        // With a limit of 4, a new media is accepted while three are held; once four are held, the
        // next is refused.
        if (maxMedias > 0 && (currentMedias?.Count ?? 0) >= maxMedias)
        {
            return Task.FromResult(new MediaCollectionValidation
            {
                Result = MediaCollectionValidationResult.InvalidMediaPre,
                IsDismissable = true,
                Message = new MediaValidationMessage { Body = string.Format(Strings.YouCanSelectUpToXMedias, maxMedias) },
            });
        }

        return Task.FromResult(new MediaCollectionValidation { Result = MediaCollectionValidationResult.Ok, IsDismissable = true });
    }

    public async Task<MediaCollectionValidation> PostValidateMedias(IReadOnlyList<Media> medias)
    {
        foreach (var media in medias ?? new List<Media>())
        {
            var validation = await ValidateMedia(media);
            if (!validation.IsOk)
            {
                // The first failing media's message is passed on under the general Other result.
                return new MediaCollectionValidation { Result = MediaCollectionValidationResult.Other, IsDismissable = true, Message = validation.Message };
            }
        }

        return new MediaCollectionValidation { Result = MediaCollectionValidationResult.Ok, IsDismissable = true };
    }

    private static MediaValidation Invalid(MediaValidationResult result, string message) => new MediaValidation
    {
        Result = result,
        IsDismissable = true,
        Message = message == null ? null : new MediaValidationMessage { Body = message },
    };
}
