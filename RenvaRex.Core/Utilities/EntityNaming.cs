/*
 * Maps an entity type to the display word for it in four forms: plural or singular, short or long.
 * Each method takes an optional flag that picks title case over lower case. Each method starts
 * from an "unknown" word and replaces it only for BodyOfWater, FishSpecies and User, so any other
 * enum value still gets a readable label rather than an exception. Short and long forms differ
 * only for bodies of water and fish species; anglers read the same in both.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Utilities;

public static class EntityNaming
{
    /// <summary>Friendly plural to use in the UI. (ex: Anglers, Waters, Species)</summary>
    public static string PluralShort(EntityType type, bool useTitleCase = false)
    {
        // Fallback for any enum value not matched below; the switch has no default branch, so this
        // initial value is what other types return.
        var value = useTitleCase ? "Unknowns" : "unknowns";

        switch (type)
        {
            case EntityType.BodyOfWater:
                value = useTitleCase ? "Waters" : "waters";
                break;

            case EntityType.FishSpecies:
                // "Species" is both singular and plural, so SingularShort returns this same word.
                value = useTitleCase ? "Species" : "species";
                break;

            case EntityType.User:
                value = useTitleCase ? "Anglers" : "anglers";
                break;
        }

        return value;
    }

    /// <summary>Friendly plural to use in the UI. (ex: Anglers, Bodies of Water, Fish Species)</summary>
    public static string PluralLong(EntityType type, bool useTitleCase = false)
    {
        var value = useTitleCase ? "Unknowns" : "unknowns";

        switch (type)
        {
            case EntityType.BodyOfWater:
                value = useTitleCase ? "Bodies of Water" : "bodies of water";
                break;

            case EntityType.FishSpecies:
                value = useTitleCase ? "Fish Species" : "fish species";
                break;

            case EntityType.User:
                // User has no longer wording, so PluralLong and PluralShort agree here.
                value = useTitleCase ? "Anglers" : "anglers";
                break;
        }

        return value;
    }

    /// <summary>Friendly singular to use in the UI (ex: Angler, Water, Species)</summary>
    public static string SingularShort(EntityType type, bool useTitleCase = false)
    {
        // Same fallback rule as the plural methods, but in singular form.
        var value = useTitleCase ? "Unknown" : "unknown";

        switch (type)
        {
            case EntityType.BodyOfWater:
                value = useTitleCase ? "Water" : "water";
                break;

            case EntityType.FishSpecies:
                value = useTitleCase ? "Species" : "species";
                break;

            case EntityType.User:
                value = useTitleCase ? "Angler" : "angler";
                break;
        }

        return value;
    }

    /// <summary>Friendly singular to use in the UI (ex: Angler, Body of Water, Fish Species)</summary>
    public static string SingularLong(EntityType type, bool useTitleCase = false)
    {
        // For example, SingularLong(EntityType.FishSpecies, true) gives "Fish Species", while an
        // unmatched type with useTitleCase false gives "unknown".
        var value = useTitleCase ? "Unknown" : "unknown";

        switch (type)
        {
            case EntityType.BodyOfWater:
                value = useTitleCase ? "Body of Water" : "body of water";
                break;

            case EntityType.FishSpecies:
                value = useTitleCase ? "Fish Species" : "fish species";
                break;

            case EntityType.User:
                value = useTitleCase ? "Angler" : "angler";
                break;
        }

        return value;
    }
}
