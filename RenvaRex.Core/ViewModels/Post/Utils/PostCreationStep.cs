/*
 * Enumerates the post creation steps, in declaration order: media picking, date or date range,
 * location, missing water, species, weight and length, gear, details, privacy and share type.
 */
namespace RenvaRex.Core.ViewModels.Post.Utils
{
    public enum PostCreationStep
    {
        MediaPicker,
        DateTime,
        DateRange,
        Location,
        MissingWater,
        FishSpecies,
        WeightLength,
        Gear,
        Details,
        Privacy,
        ShareType
    }
}
