/*
 * Turns a Catch into a bindable MultiCatchListItem and refreshes that item's display fields later.
 * Create copies the id and media, wraps each MultiCatchListItemActions callback in an async
 * command, then runs the four Update methods once to fill the texts and flags. Each Update method
 * is public and reads the Catch without changing it, so it can be called again on an existing
 * item. UpdateLocation and UpdateSpecies also take detection flags that swap the text for a
 * progress message.
 */
using System.Globalization;
using System.Linq;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Post.Items;

namespace RenvaRex.Core.ViewModels.Post.Builders;

public class MultiCatchListItemBuilder : IMultiCatchListItemBuilder
{
    public MultiCatchListItem Create(Catch post, MultiCatchListItemActions multiCatchListItemActions)
    {
        var multiCatchListItem = new MultiCatchListItem()
        {
            Id = post.Id,
            Media = post.Media,
            HasMedia = post.Media?.Any() ?? false,
            ChangeLocationCommand = new FAMvxAsyncCommand<MultiCatchListItem>(multiCatchListItemActions.ChangeLocationAction),
            ChangeMediaCommand = new FAMvxAsyncCommand<MultiCatchListItem>(multiCatchListItemActions.ChangeMediaAction),
            ChangeFishSpeciesCommand = new FAMvxAsyncCommand<MultiCatchListItem>(multiCatchListItemActions.ChangeFishSpeciesAction),
            ChangeMeasurementsCommand = new FAMvxAsyncCommand<MultiCatchListItem>(multiCatchListItemActions.ChangeMeasurementsAction),
            ChangeGearCommand = new FAMvxAsyncCommand<MultiCatchListItem>(multiCatchListItemActions.ChangeGearAction),
            ChangeMethodCommand = new FAMvxAsyncCommand<MultiCatchListItem>(multiCatchListItemActions.ChangeMethodAction),
            RemovePostCommand = new FAMvxAsyncCommand<MultiCatchListItem>(multiCatchListItemActions.RemovePostAction),
            EditPostCommand = new FAMvxAsyncCommand<MultiCatchListItem>(multiCatchListItemActions.EditPostAction)
        };

        UpdateLocation(multiCatchListItem, post, isDetectingWater: false);
        // On a freshly built item HasDetectedNoSpecies still has its default of false, so this
        // passes false and the no-species message starts hidden.
        UpdateSpecies(multiCatchListItem, post, isDetectingFishSpecies: false, hasDetectedNoFishSpecies: multiCatchListItem.HasDetectedNoSpecies);
        UpdateDate(multiCatchListItem, post);
        UpdateExtraDetails(multiCatchListItem, post);

        return multiCatchListItem;
    }

    public void UpdateLocation(MultiCatchListItem multiCatchListItem, Catch post, bool isDetectingWater)
    {
        multiCatchListItem.IsDetectingWater = isDetectingWater;

        // While detecting, the searching text wins. Otherwise a named water is preferred over
        // coordinates. With no water on either the LocationInfo or the Catch, non-empty
        // coordinates are formatted with a flag and a state abbreviation, else the
        // missing-location text is used. For example, LocationInfo.BodyOfWater null and
        // post.BodyOfWater set gives post.BodyOfWater.Description.
        multiCatchListItem.LocationText = isDetectingWater
            ? Strings.SearchingWater
            : post.LocationInfo?.BodyOfWater == null && post.BodyOfWater == null
                ? post.LocationInfo?.Coordinates?.IsEmpty == false
                    ? post.LocationInfo.ToString(Models.Common.LocationInfo.CountryFormat.Flag, Models.Common.LocationInfo.StateFormat.Abbreviation, true, true)
                    : Strings.LocationIsMissing
                : post.LocationInfo?.BodyOfWater?.Name ?? post.BodyOfWater.Description;

        // HasLocation depends only on non-empty coordinates, so a catch can have HasWater true and
        // HasLocation false.
        multiCatchListItem.HasLocation = post.LocationInfo?.Coordinates is not null && !post.LocationInfo.Coordinates.IsEmpty;
        multiCatchListItem.HasWater = post.BodyOfWater is not null || post.LocationInfo?.BodyOfWater is not null;
    }

    public void UpdateSpecies(MultiCatchListItem multiCatchListItem, Catch post, bool isDetectingFishSpecies, bool hasDetectedNoFishSpecies)
    {
        multiCatchListItem.IsDetectingSpecies = isDetectingFishSpecies;
        // The message shows only when a finished detection found nothing, no species is set yet,
        // and no new detection is running.
        multiCatchListItem.ShowNoDetectedSpeciesMessage = hasDetectedNoFishSpecies && post.FishSpecies == null && !isDetectingFishSpecies;
        multiCatchListItem.HasDetectedNoSpecies = hasDetectedNoFishSpecies;

        multiCatchListItem.SpeciesText = isDetectingFishSpecies
            ? Strings.DetectingSpecies
            : post.FishSpecies?.Description;

        multiCatchListItem.HasFishSpecies = post.FishSpecies != null;
    }

    public void UpdateDate(MultiCatchListItem multiCatchListItem, Catch post)
    {
        // The pattern gives an abbreviated month, a day without a leading zero and a 12-hour clock
        // with AM/PM. A null result from ToDateTime leaves DateText null.
        var dateText = post.CaptureDateTime.ToDateTime()?.ToKindWithoutConversion(System.DateTimeKind.Local).ToString("MMM d, yyyy • h:mm tt");
        // ToTitleCase capitalises the first letter of each word, which matters for cultures with
        // lowercase month abbreviations. It leaves all-uppercase words such as AM unchanged.
        multiCatchListItem.DateText = dateText == null ? null : CultureInfo.CurrentUICulture.TextInfo.ToTitleCase(dateText);
    }

    public void UpdateExtraDetails(MultiCatchListItem multiCatchListItem, Catch post)
    {
        // HasMedia is recomputed here as well as in Create, so calling this alone after the
        // catch's media changes updates the flag.
        multiCatchListItem.HasMedia = post.Media?.Any() ?? false;
        multiCatchListItem.HasGear = post.UsedTackleGear?.Any() ?? false;
        multiCatchListItem.HasMethod = post.FishingMethod != null;
        multiCatchListItem.HasMeasurements = post.Weight.HasValue || post.Length.HasValue;
    }
}
