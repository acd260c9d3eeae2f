/*
 * Turns each DiscoverSort value into its display label; only one label varies with the optional
 * entity type.
 */
using System;
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public static class DiscoverSortExtensions
{
    public static string GetDisplayName(this DiscoverSort sort, EntityType? entityType = null)
    {
        return sort switch
        {
            DiscoverSort.Alphabetic => "A to Z",
            DiscoverSort.Type => "Type",
            DiscoverSort.Closest => "Closest",
            DiscoverSort.HighestRated => "Highest Rated",
            DiscoverSort.MostRecent => "Most Recent",
            DiscoverSort.MostCatches => entityType == EntityType.BodyOfWater ? "Top Waters" : "Most Catches",
            DiscoverSort.MostRecentCatches => "Recent Catch",
            DiscoverSort.SpeciesName => "Species",
            DiscoverSort.FishWeight => "Weight",
            DiscoverSort.FishLength => "Length",
            _ => throw new ArgumentOutOfRangeException(nameof(sort), sort, null)
        };
    }
}
