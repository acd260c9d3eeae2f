/*
 * Holds a settable list of fishing techniques, each an id and description pair with an int id.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Models.Post;

public interface IFishingTechniques
{
    IList<IdDescription<int>> FishingTechniques { get; set; }
}
