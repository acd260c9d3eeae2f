/*
 * Holds a settable list of fish species, each with a string id, a description and a photo.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.FishSpecies;

namespace RenvaRex.Core.Models.Post;

public interface IFishSpeciesList
{
    IList<IdDescriptionWithPhoto<string>> FishSpecies { get; set; }
}
